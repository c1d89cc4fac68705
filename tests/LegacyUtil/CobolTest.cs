/*
 * Tests the COBOL record helpers. CobolRecord lays items out back to back within a fixed length,
 * and CobolRecordItemInfo works out each item's byte size from its COBOL type and digit count.
 * CSharpToCobol and CobolToCSharp convert between .NET values and zoned, packed, binary and
 * Shift-JIS field bytes. DataSetToClass fills plain classes from DataTable rows, either by column
 * name or by declaration order. The round-trip test builds a byte image with the writers, loads it
 * into a record and reads each field back from a clone at the positions the record computed.
 */
using System;
using System.Data;
using System.Linq;
using SELROTEC.ACSystem.ACCommon.LegacyUtil.Backbone.Cobol;
using Xunit;

namespace SELROTEC.Tests.LegacyUtil
{
    public class CobolTest
    {
        [Fact]
        public void Record_LaysOutItems_AndItsFieldsConvertBothWays()
        {
            // 20 is exactly the sum: CODE 4, AMOUNT 4 (5.2 is seven digits plus a sign, eight
            // nibbles), COUNT 2 (four binary digits), TOTAL 4 (nine digits) and NAME 6, which
            // gives positions 0, 4, 8, 10 and 14.
            CobolRecord record = new CobolRecord(20);
            record.AddItem(new CobolRecordItemInfo(CobolDataType.AsciiChar, 4, typeof(string), "CODE"));
            record.AddItem(new CobolRecordItemInfo(CobolDataType.Pack, 5.2m, typeof(decimal), "AMOUNT"));
            record.AddItem(new CobolRecordItemInfo(CobolDataType.Binary, 4, typeof(short), "COUNT"));
            record.AddItem(new CobolRecordItemInfo(CobolDataType.LittleEndianBinary, 9, typeof(int), "TOTAL"));
            record.AddItem(new CobolRecordItemInfo(CobolDataType.SJisWChar, 6, typeof(string), "NAME"));
            Assert.Equal(20, record.Length);
            Assert.Equal(new[] { 0, 4, 8, 10, 14 }, new[] { 0, 1, 2, 3, 4 }.Select(i => record.ElementAt(i).Position));

            byte[] bytes = new byte[20];
            Put(bytes, 0, CSharpToCobol.StringToSJis("A01", 4));
            Put(bytes, 4, CSharpToCobol.DecimalToPack(-12345.67m, 5, 2));
            Put(bytes, 8, CSharpToCobol.Int16ToComp(300, 4));
            Put(bytes, 10, CSharpToCobol.Int32ToComp5(-2, 9));
            Put(bytes, 14, CSharpToCobol.StringToSJis("日本", 6));
            record.SetBytes(bytes);

            // Reading from Clone().Bytes shows that the clone carries the loaded bytes.
            byte[] data = record.Clone().Bytes;
            // Text fields come back with their space padding: "A01 " and "日本  ".
            Assert.Equal("A01 ", CobolToCSharp.ACharToString(data, 0, 4));
            Assert.Equal(-12345.67m, CobolToCSharp.PackToDecimal(data, 4, 5, 2));
            Assert.Equal((short)300, CobolToCSharp.CompToInt16(data, 8, 4));
            Assert.Equal(-2, CobolToCSharp.Comp5ToInt32(data, 10, 9));
            Assert.Equal("日本  ", CobolToCSharp.NCharToString(data, 14, 6));
        }

        [Fact]
        public void AddItem_RefusesItemsBeyondTheRecord()
        {
            // A 3-byte record holds one 2-byte zoned item; the second would end at byte 4, so
            // AddItem throws instead of growing the record.
            CobolRecord record = new CobolRecord(3);
            record.AddItem(new CobolRecordItemInfo(CobolDataType.Zone, 2, typeof(int), "A"));
            Assert.Throws<InvalidOperationException>(() => record.AddItem(new CobolRecordItemInfo(CobolDataType.Zone, 2, typeof(int), "B")));
        }

        [Fact]
        public void ByteLengths_FollowTheCobolTypes()
        {
            // Zoned takes one byte per digit (5 + 2 = 7); unsigned packed fits 7 digits in 4
            // bytes, binary fits 9 digits in 4 and 7 digits in 3, and Bit rounds up to whole
            // bytes, so both 12 and 16 bits take 2.
            Assert.Equal(7, new CobolRecordItemInfo(CobolDataType.Zone, 5.2m, typeof(decimal), "z").ByteLength);
            Assert.Equal(4, new CobolRecordItemInfo(CobolDataType.UPack, 5.2m, typeof(decimal), "p").ByteLength);
            Assert.Equal(4, new CobolRecordItemInfo(CobolDataType.Binary, 9, typeof(int), "b").ByteLength);
            Assert.Equal(3, new CobolRecordItemInfo(CobolDataType.UBinary, 7, typeof(uint), "u").ByteLength);
            Assert.Equal(2, new CobolRecordItemInfo(CobolDataType.Bit, 16, typeof(object), "bit").ByteLength);
            Assert.Equal(2, new CobolRecordItemInfo(CobolDataType.Bit, 12, typeof(object), "bit").ByteLength);
            // An OCCURS item repeats its children: each entry is 3 bytes of text plus 4 of packed
            // (6 digits and a sign), and 7 bytes times 5 gives 35.
            CobolRecordItemInfo occurs = new CobolRecordItemInfo(CobolDataType.Occurs, 5, typeof(object), "o");
            occurs.OccursChilds.Add(new CobolRecordItemInfo(CobolDataType.AsciiChar, 3, typeof(string), "c"));
            occurs.OccursChilds.Add(new CobolRecordItemInfo(CobolDataType.Pack, 6, typeof(int), "n"));
            Assert.Equal(35, occurs.ByteLength);
        }

        [Fact]
        public void Zone_CarriesTheSignInTheLastByte()
        {
            // The value is padded with leading zeros to the field length, and for a negative value
            // the sign is folded into the last byte.
            Assert.Equal(new byte[] { 0x30, 0x30, 0x31, 0x32, 0x73 }, CSharpToCobol.Int32ToZone(-123, 5));
            Assert.Equal(new byte[] { 0x30, 0x31, 0x32, 0x33 }, CSharpToCobol.Int32ToZone(123, 4));
            Assert.Equal(-123, CobolToCSharp.ZoneToInt32(new byte[] { 0x30, 0x30, 0x31, 0x32, 0x73 }, 0, 5));
            Assert.Equal(-12.5m, CobolToCSharp.ZoneToDecimal(CSharpToCobol.DecimalToZone(-12.5m, 3, 1), 0, 3, 1));
            // With no integer digits and two fraction digits, 0.5 is kept as the fraction digits 5
            // and 0; the unsigned writer gives just those two bytes.
            Assert.Equal(0.5m, CobolToCSharp.ZoneToDecimal(CSharpToCobol.DecimalToZone(0.5m, 0, 2), 0, 0, 2));
            Assert.Equal(new byte[] { 0x35, 0x30 }, CSharpToCobol.DecimalToUZone(0.5m, 0, 2));
            // Five digits do not fit a 4-digit field, so the writer throws OverflowException
            // rather than cutting; the reader rejects a byte it does not accept as a digit with
            // CobolDataException.
            Assert.Throws<OverflowException>(() => CSharpToCobol.Int32ToZone(12345, 4));
            Assert.Throws<CobolDataException>(() => CobolToCSharp.ZoneToInt32(new byte[] { 0x30, 0x3A }, 0, 2));
        }

        [Fact]
        public void Pack_HoldsTwoDigitsABytePlusTheSignNibble()
        {
            // Packed holds two digits per byte plus a sign nibble: 5 digits and a sign are 6
            // nibbles in 3 bytes, and 6 digits and a sign are 7 nibbles, rounded up to 4 bytes
            // with a leading zero nibble.
            Assert.Equal(new byte[] { 0x00, 0x12, 0x3D }, CSharpToCobol.Int32ToPack(-123, 5));
            Assert.Equal(new byte[] { 0x00, 0x01, 0x23, 0x4C }, CSharpToCobol.Int32ToPack(1234, 6));
            Assert.Equal(new byte[] { 0x12, 0x3F }, CSharpToCobol.Int32ToUPack(123, 3));
            Assert.Equal(-123, CobolToCSharp.PackToInt32(new byte[] { 0x00, 0x12, 0x3D }, 0, 5));
            // PackToDouble reads back 123.4 written with 3 integer digits and 1 fraction digit.
            Assert.Equal(123.4, CobolToCSharp.PackToDouble(CSharpToCobol.DecimalToPack(123.4m, 3, 1), 0, 3, 1));
            // Bytes the packed reader does not accept throw CobolDataException.
            Assert.Throws<CobolDataException>(() => CobolToCSharp.PackToInt32(new byte[] { 0x12, 0x3A }, 0, 3));
        }

        [Fact]
        public void Comp_IsBigEndian_AndComp5LittleEndian()
        {
            // COMP and COMP-5 hold the same value with the bytes in opposite order; the byte count
            // follows the digit count, 4 digits taking 2 bytes and 6 digits taking 3.
            Assert.Equal(new byte[] { 0xFF, 0xFE }, CSharpToCobol.Int32ToComp(-2, 4));
            Assert.Equal(new byte[] { 0xFE, 0xFF }, CSharpToCobol.Int32ToComp5(-2, 4));
            Assert.Equal(new byte[] { 0x00, 0x01, 0x2C }, CSharpToCobol.Int32ToComp(300, 6));
            Assert.Equal(new byte[] { 0x2C, 0x01 }, CSharpToCobol.Int16ToComp5(300, 4));
            Assert.Equal(-2, CobolToCSharp.CompToInt32(new byte[] { 0xFF, 0xFE }, 0, 4));
            Assert.Equal((short)-2, CobolToCSharp.Comp5ToInt16(new byte[] { 0xFE, 0xFF }, 0, 4));
            Assert.Equal((short)300, CobolToCSharp.CompToInt16(new byte[] { 0x01, 0x2C }, 0, 4));
            Assert.Equal(12345.67m, CobolToCSharp.UCompToDecimal(CSharpToCobol.DecimalToUComp(12345.67m, 5, 2), 0, 5, 2));
            // Int32ToComp refuses a digit count of 10 with ArgumentException.
            Assert.Throws<ArgumentException>(() => CSharpToCobol.Int32ToComp(1, 10));
        }

        [Fact]
        public void SJisText_IsPaddedWithSpacesAndCutAtTheFieldLength()
        {
            // "日本" takes 4 Shift-JIS bytes and is padded with two spaces to 6; a length of 3 cuts
            // straight through the second character, and null gives all spaces.
            Assert.Equal(new byte[] { 0x93, 0xFA, 0x96, 0x7B, 0x20, 0x20 }, CSharpToCobol.StringToSJis("日本", 6));
            Assert.Equal(new byte[] { 0x93, 0xFA, 0x96 }, CSharpToCobol.StringToSJis("日本", 3));
            Assert.Equal(new byte[] { 0x20, 0x20 }, CSharpToCobol.StringToSJis(null, 2));
        }

        public class Inner
        {
            public string NAME;
        }

        /// <summary>
        /// Row has a getter-only Amount over a private field, a nested Inner and no member for
        /// UNKNOWN, so the by-name mapping must reach the private field, fill nested objects and
        /// skip columns that match nothing.
        /// </summary>
        public class Row
        {
            public string CODE;
            private decimal _amount;
            public Inner Sub;

            public decimal Amount { get { return _amount; } }
        }

        public class Item
        {
            public string A;
            public decimal B;
            public Inner[] Parts = new Inner[1];
        }

        /// <summary>
        /// The array initializers fix how many elements the ordered mapping fills: two Items of
        /// three values each, and one Note.
        /// </summary>
        public class Record
        {
            public string CODE;
            public Item[] Items = new Item[2];
            public Inner Sub;
            public string TAIL;
            public string[] Notes = new string[1];
        }

        [Fact]
        public void DataSetToClass_FillsFieldsByColumnName()
        {
            DataTable table = new DataTable("T");
            table.Columns.Add("CODE", typeof(string));
            table.Columns.Add("Amount", typeof(decimal));
            table.Columns.Add("NAME", typeof(string));
            table.Columns.Add("UNKNOWN", typeof(int));
            table.Rows.Add("A01", 12.5m, "名前", 1);
            table.Rows.Add(DBNull.Value, 0m, "x", 2);
            DataSet dataSet = new DataSet();
            dataSet.Tables.Add(table);

            // "Amount" fills the private field behind the getter-only property, "NAME" fills a
            // newly created Sub, UNKNOWN is ignored and DBNull becomes a null string; a DataSet
            // with no tables throws ArgumentException.
            Row[] rows = new DataSetToClass<Row>().ToCSharp(dataSet);

            Assert.Equal(2, rows.Length);
            Assert.Equal("A01", rows[0].CODE);
            Assert.Equal(12.5m, rows[0].Amount);
            Assert.Equal("名前", rows[0].Sub.NAME);
            Assert.Null(rows[1].CODE);
            Assert.Throws<ArgumentException>(() => new DataSetToClass<Row>().ToCSharp(new DataSet()));
        }

        [Fact]
        public void DataSetToClass_Order_FillsFieldsInDeclarationOrder()
        {
            DataTable table = new DataTable("T");
            table.Columns.Add("C1", typeof(string));
            table.Columns.Add("C2", typeof(decimal));
            table.Columns.Add("C3", typeof(string));
            table.Rows.Add("B02", 3m, "中");

            // Column names play no part here: C1, C2 and C3 go to CODE, _amount and Sub.NAME in
            // the order they are declared.
            Row row = new DataSetToClass<Row>().ToCSharpOrder(table.Rows[0]);

            Assert.Equal("B02", row.CODE);
            Assert.Equal(3m, row.Amount);
            Assert.Equal("中", row.Sub.NAME);

            DataTable records = new DataTable("R");
            for (int i = 0; i < 9; i++) records.Columns.Add("C" + i, typeof(object));
            // The nine values go to CODE, then A, B and Parts[0].NAME for each of the two Items,
            // then Sub.NAME and TAIL; the array elements, null after the initializers, are created
            // along the way.
            records.Rows.Add("K", "a1", 1m, "p1", "a2", 2m, "p2", "名", "末");
            Record record = new DataSetToClass<Record>().ToCSharpOrder(records.Rows[0]);
            Assert.Equal("K", record.CODE);
            Assert.Equal(new object[] { "a1", 1m, "p1", "a2", 2m, "p2" }, new object[] { record.Items[0].A, record.Items[0].B, record.Items[0].Parts[0].NAME, record.Items[1].A, record.Items[1].B, record.Items[1].Parts[0].NAME });
            Assert.Equal("名", record.Sub.NAME);
            Assert.Equal("末", record.TAIL);
            // Notes comes after the last of the nine columns, and its element ends up as an empty
            // string, not null.
            Assert.Equal("", record.Notes[0]);
        }

        /// <summary>
        /// Copies one field's bytes into the record image at that field's offset.
        /// </summary>
        private static void Put(byte[] target, int at, byte[] source)
        {
            Array.Copy(source, 0, target, at, source.Length);
        }
    }
}
