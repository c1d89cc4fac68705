/*
 * Copies DataTable rows into new instances of T through reflection, either by matching column
 * names to field names (ToCSharp) or by pairing columns with fields in declaration order
 * (ToCSharpOrder). Every instance first goes through FieldToInstance, which fills each array
 * element and class-typed field with a fresh object and each string with empty text, because both
 * matching paths later read those nested objects and would fail on null. Name matching tries T's
 * own fields through GetFieldByName, then searches nested objects with FindSetField, and skips
 * unmatched columns. Position matching flattens the leaf fields of one instance into _fieldList
 * and _setValueList, which are rebuilt for each row.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Data;
using System.Runtime.Remoting;

namespace SELROTEC.ACSystem.ACCommon.LegacyUtil.Backbone.Cobol
{
    #region DataSetToClass

    /// <summary>
    /// DataSetクラス及びDataRowからのデータ取得をCobolクラスに取得します。
    /// </summary>
    /// <typeparam name="T">Cobolクラス</typeparam>
    public class DataSetToClass<T> where T : class, new()
    {
        /// <summary>
        /// 参照型メンバー名中にStringは名称が決まっている為
        /// Class判定時には除外するために保持しています。
        /// </summary>
        private static readonly string StringNameSpace = "System.String";

        /// <summary>
        /// Class内の配置順格納ジェネリック
        /// </summary>
        private List<FieldInfo> _fieldList;

        /// <summary>
        /// Class内の配置順格納用の連動する値格納ジェネリック
        /// </summary>
        private List<object> _setValueList;

        #region コンストラクタ
        /// <summary>
        /// DataSetToClassオブジェクトを初期化します。
        /// </summary>
        public DataSetToClass()
        {
        }
        #endregion

        #region Cobol情報取得
        /// <summary>
        /// Cobolクラスの情報をClass型配列で返します。
        /// (Class.メンバ変数名から対象データを探し格納します。)
        /// 注）正確でない変数名だった為に格納対象項目が存在しない場合は例外とせず処理を行います。
        /// 本機能使用時は移行前のCobol名と移行後の.Net変数名が一致しているかをご確認下さい。
        /// </summary>
        /// <param name="dataSet">移行先の情報が格納されているDataSet情報</param>
        /// <returns>Cobolクラスオブジェクトへの情報格納が完了した配列情報</returns>
        public T[] ToCSharp( DataSet dataSet )
        {
            // A set with no tables is rejected up front, so the caller gets an ArgumentException
            // with a readable message instead of an index error from Tables[0].
            if ( dataSet.Tables.Count == 0 )
            {
                // DataSet にテーブルが無い場合は例外とする
                throw new ArgumentException( "DataSet に DataTable が存在しません。" );
            }

            // Rows are appended to a list one per row by DataTableToList, and ToArray keeps the
            // table's row order in the returned array.
            List<T> list = new List<T>();
            // Cobolクラス情報取得
            Type type = typeof( T );
            // Only the first table is converted; any further tables in the set are ignored by this
            // overload.
            DataTable dataTable = dataSet.Tables[ 0 ];

            // DataTableからクラスをListに格納
            this.DataTableToList( list, dataTable, type );
            // 配置順の対応はおこなっていません。

            // リストからCobolクラス配列を作り返す
            return list.ToArray();

        }

        /// <summary>
        /// Cobolクラスの情報をClass型配列で返します。
        /// (Class.メンバ変数名から対象データを探し格納します。)
        /// 注）正確でない変数名だった為に格納対象項目が存在しない場合は例外とせず処理を行います。
        /// 本機能使用時は移行前のCobol名と移行後の.Net変数名が一致しているかをご確認下さい。
        /// </summary>
        /// <param name="dataSet">移行先の情報が格納されているDataSet情報</param>
        /// <param name="tableName">移行先の情報が格納されているテーブル名</param>
        /// <returns>Cobolクラスオブジェクトへの情報格納が完了した配列情報</returns>
        public T[] ToCSharp( DataSet dataSet, string tableName )
        {
            if ( dataSet.Tables.Count == 0 )
            {
                // DataSet にテーブルが無い場合は例外とする
                throw new ArgumentException( "DataSet に DataTable が存在しません。" );
            }

            // DataTableCollection.IndexOf returns -1 for a name that is not in the collection, so
            // an unknown table name becomes an ArgumentException that carries that name.
            if ( dataSet.Tables.IndexOf( tableName ) < 0 )
            {
                // 名前が該当するテーブルが無い場合は例外とする
                throw new ArgumentException( "DataSet に指定の DataTable が含まれていません。" + tableName );
            }

            List<T> list = new List<T>();
            // Cobolクラス情報取得
            Type type = typeof( T );

            // The index is looked up a second time here; after the check above it is known to be 0
            // or more.
            int index = dataSet.Tables.IndexOf( tableName );
            DataTable dataTable = dataSet.Tables[ index ];

            // DataTableからクラスをListに格納
            this.DataTableToList( list, dataTable, type );
            // 配置順の対応はおこなっていません。

            // リストからCobolクラス配列を作り返す
            return list.ToArray();

        }

        /// <summary>
        /// Cobolクラスの情報をClass型配列で返します。
        /// (Class.メンバ変数名から対象データを探し格納します。)
        /// 注）正確でない変数名だった為に格納対象項目が存在しない場合は例外とせず処理を行います。
        /// 本機能使用時は移行前のCobol名と移行後の.Net変数名が一致しているかをご確認下さい。
        /// </summary>
        /// <param name="dataSet">移行先の情報が格納されているDataSet情報</param>
        /// <param name="tableIndex">移行先の情報が格納されているテーブルのインデックス</param>
        /// <returns>Cobolクラスオブジェクトへの情報格納が完了した配列情報</returns>
        public T[] ToCSharp( DataSet dataSet, int tableIndex )
        {
            if ( dataSet.Tables.Count == 0 )
            {
                // DataSet にテーブルが無い場合は例外とする
                throw new ArgumentException( "DataSet に DataTable が存在しません。" );
            }

            // Only the upper bound is checked: with 2 tables, an index of 2 or more is rejected
            // here with the index in the message.
            if ( dataSet.Tables.Count <= tableIndex )
            {
                // インデックスが格納数以上の場合は例外とする
                throw new ArgumentException( "DataSet に指定の DataTable が存在しません。" + tableIndex.ToString() );
            }

            List<T> list = new List<T>();
            // Cobolクラス情報取得
            Type type = typeof( T );
            DataTable dataTable = dataSet.Tables[ tableIndex ];

            // DataTableからクラスをListに格納
            this.DataTableToList( list, dataTable, type );
            // 配置順の対応はおこなっていません。

            // リストからCobolクラス配列を作り返す
            return list.ToArray();

        }

        /// <summary>
        /// Cobolクラスの情報をClass型配列で返します。
        /// (Class.メンバ変数名から対象データを探し格納します。)
        /// 注）正確でない変数名だった為に格納対象項目が存在しない場合は例外とせず処理を行います。
        /// 本機能使用時は移行前のCobol名と移行後の.Net変数名が一致しているかをご確認下さい。
        /// </summary>
        /// <param name="dataTable">移行先の情報</param>
        /// <returns>Cobolクラスオブジェクトへの情報格納が完了した配列情報</returns>
        public T[] ToCSharp( DataTable dataTable )
        {
            // The table is passed in directly, so no table checks are needed; a table with no rows
            // yields an empty array.
            List<T> list = new List<T>();
            // Cobolクラス情報取得
            Type type = typeof( T );

            // DataTableからクラスをListに格納
            this.DataTableToList( list, dataTable, type );
            // 配置順の対応はおこなっていません。

            // リストからCobolクラス配列を作り返す
            return list.ToArray();

        }

        /// <summary>
        /// Cobolクラスの情報を返します。
        /// (Class.メンバ変数名から対象データを探し格納します。)
        /// 注）正確でない変数名だった為に格納対象項目が存在しない場合は例外とせず処理を行います。
        /// 本機能使用時は移行前のCobol名と移行後の.Net変数名が一致しているかをご確認下さい。
        /// </summary>
        /// <param name="dataRow">移行先の情報</param>
        /// <returns>Cobolクラスオブジェクトへの情報格納が完了した情報</returns>
        public T ToCSharp( DataRow dataRow )
        {
            // Runs the same per-column name matching as DataTableToList, but for a single row, and
            // returns that one instance instead of adding it to a list.
            Type type = typeof( T );

            // Cobolクラス情報取得
            T csharp = new T();

            // 初期化
            this.FieldToInstance( csharp, type );


            // 紐付くtable情報取得
            DataTable dataTable = dataRow.Table;
            // The column names used for matching come from the row's table, so a row with no table
            // is rejected; note that T has already been built and initialized at this point.
            if ( dataTable == null )
            {
                // DataRow 単独の場合は例外とする
                throw new ArgumentException( "DataRow に DataTable が関連していません。" );
            }

            // 配置順ではなく名称で対応する
            // DataRowからCobolクラスへデータ格納
            FieldInfo field;
            // Columns are matched by name, so their order in the table does not matter; for a
            // column named Amount the field Amount is tried, then _amount, then the fields of
            // nested objects.
            foreach ( DataColumn column in dataTable.Columns )
            {
                // DataTabL - DataSet.Class - DataSet.Class.変数へ格納
                field = this.GetFieldByName( type, column.ColumnName );
                // No field of T itself matches, so FindSetField searches array elements and nested
                // class fields; when it finds a match it has already stored the value there, so
                // nothing more is assigned here.
                if ( field == null )
                {
                    // FiledInfo 取得できない場合は配列やクラスの中を調べる(再帰処理)
                    field = this.FindSetField( csharp, type, column.ColumnName, dataRow );
                    if ( field == null )
                    {
                        // A column with no matching field anywhere is skipped without error,
                        // leaving the related field at its initialized value.
                        continue;
                    }
                }
                else
                {
                    // 代入
                    SetValueFromDataRow( field, csharp, dataRow[ column.ColumnName ] );
                }
            }

            // Cobolクラスを返す
            return csharp;
        }
        #endregion

        #region Class情報格納処理
        /// <summary>
        /// DataTableからCobolクラスへ変換しリストに格納します。
        /// (Class.メンバ変数名から対象データを探し格納します。)
        /// 注）正確でない変数名だった為に格納対象項目が存在しない場合は例外とせず処理を行います。
        /// 本機能使用時は移行前のCobol名と移行後の.Net変数名が一致しているかをご確認下さい。
        /// </summary>
        /// <param name="list">変換後のCobolクラスを格納するList(ジェネリック)</param>
        /// <param name="dataTable">移行先の情報</param>
        /// <param name="type">移行先Typeオブジェクト</param>
        private void DataTableToList( List<T> list, DataTable dataTable, Type type )
        {

            // 配置順ではなく名称での対応
            // DataTableからCobolクラスへ情報を格納
            foreach ( DataRow dataRow in dataTable.Rows )
            {
                //DataTable情報からType→メンバクラス情報取得
                T csharp = new T();

                // 初期化
                this.FieldToInstance( csharp, type );


                // DataColumnを元にField情報を特定
                FieldInfo field;
                // Each row gets its own new T, initialized by FieldToInstance before any column is
                // looked at, because FindSetField reads nested objects and array elements that
                // must already exist; each column is then tried on T's own fields first and on
                // nested objects second.
                foreach ( DataColumn column in dataTable.Columns )
                {
                    // DataTabL - DataSet.Class - DataSet.Class.変数へ格納
                    field = this.GetFieldByName( type, column.ColumnName );
                    if ( field == null )
                    {
                        // FiledInfo 取得できない場合は配列やクラスの中を調べる(再帰処理)
                        field = this.FindSetField( csharp, type, column.ColumnName, dataRow );
                        if ( field == null )
                        {
                            // Unmatched columns are dropped silently, so a misspelled field name
                            // leaves that field at its initialized value, such as empty text for a
                            // string.
                            continue;
                        }
                    }
                    else
                    {
                        // 代入
                        SetValueFromDataRow( field, csharp, dataRow[ column.ColumnName ] );
                    }
                }

                // Cobolクラスを格納
                list.Add( csharp );

            }
        }

        /// <summary>
        /// 移行元データ(DataRow)から該当のCobolメンバ情報(FieldInfo情報)へ格納します。
        /// 移行元データ(DataRow)がDBNullの場合は移行先メンバにNullをセットします。
        /// </summary>
        /// <param name="field">移行先のFieldInfo(Varidate情報)</param>
        /// <param name="obj">移行先のオブジェクト</param>
        /// <param name="value">移行するデータ</param>
        private void SetValueFromDataRow( FieldInfo field, object obj, object value )
        {
            // DBNull from the row is turned into null so the field is cleared rather than
            // receiving the DBNull object; any other value is passed to FieldInfo.SetValue as it
            // is, with no type conversion done here.
            if ( value == DBNull.Value )
            {
                field.SetValue( obj, null );
                return;
            }
            field.SetValue( obj, value );
        }

        /// <summary>
        /// Typeから変数名でField(Variadate)情報を取得します
        /// 名称そのままで見つからない場合は"_(先頭小文字の名称)"で検索します。
        /// </summary>
        /// <param name="type">変数情報</param>
        /// <param name="name">名称</param>
        /// <returns>取得できなかった場合はnull</returns>
        private FieldInfo GetFieldByName( Type type, string name )
        {

            // 名称そのままで検索実施
            FieldInfo field = type.GetField( name,
                                              BindingFlags.Public |
                                              BindingFlags.NonPublic |
                                              BindingFlags.Instance ); // Instance 必須
            // The fallback runs only for names of two or more characters; for the column
            // CustomerCode it looks up the field _customerCode, and a one-character name gets no
            // fallback.
            if ( field == null && name.Length > 1 )
            {
                //"_(小文字単語)"で検索実施
                name = "_" + Char.ToLower( name[ 0 ] ) + name.Substring( 1 );
                field = type.GetField( name,
                                               BindingFlags.Public |
                                                BindingFlags.NonPublic |
                                                BindingFlags.Instance ); // Instance 必須
            }

            // Null means neither spelling exists on this type, which callers treat as a reason to
            // search nested objects or to skip the column.
            return field;
        }

        /// <summary>
        /// Class内にClass存在していた場合はその中を再帰的に探し一致する物を探す
        /// </summary>
        /// <param name="csharp">Cobolをベースとしたクラス</param>
        /// <param name="type">ベースオブジェクト</param>
        /// <param name="name">検索対象名称</param>
        /// <param name="dataRow">検索対象から取得したデータ</param>
        /// <returns>存在したならばそのFieldInfo 存在しなければnull</returns>
        private FieldInfo FindSetField( object csharp, Type type, string name, DataRow dataRow )
        {
            //メンバ名称よりfield情報を探し出す
            FieldInfo field = null;
            // FieldInfo取得
            FieldInfo[] fields = type.GetFields(
                                              BindingFlags.Public |
                                              BindingFlags.NonPublic |
                                              BindingFlags.Instance ); // Instance 必須

            // 一致するまで繰り返す
            for ( int i = 0; i < fields.Length; i++ )
            {
                // Walks the fields of the given object depth first and writes the row value into
                // the first nested field whose name matches; the object's own value-type and
                // string fields are not looked at, since callers have already tried the object's
                // own fields by name. Array fields are searched element by element, first directly
                // and then recursively, and class fields are searched the same way. Every element
                // and nested object must be non-null, which holds for objects prepared by
                // FieldToInstance.
                if ( fields[ i ].FieldType.IsArray )
                {
                    // Arrayを指定し要素情報を取得
                    Array array = fields[ i ].GetValue( csharp ) as Array;

                    // 要素の数だけ再帰処理
                    for ( int j = 0; j < array.Length; j++ )
                    {
                        // FieldInfo取得
                        field = this.GetFieldByName( array.GetValue( j ).GetType(), name );
                        // Only the first element that has the field receives the value: with three
                        // elements that each hold Amount, only element 0 is set before the loop
                        // breaks.
                        if ( field != null )
                        {
                            // 代入
                            SetValueFromDataRow( field, array.GetValue( j ), dataRow[ name ] );
                            break;
                        }
                    }

                    // No element had the field directly, so each element's own nested arrays and
                    // classes are searched, stopping at the first element where a value was
                    // stored.
                    if ( field == null )
                    {
                        foreach ( object obj in array )
                        {
                            field = this.FindSetField( obj, obj.GetType(), name, dataRow );
                            if ( field != null )
                            {
                                break;
                            }
                        }

                    }
                }
                else if ( fields[ i ].FieldType.IsClass &&
                          !fields[ i ].FieldType.FullName.Equals( StringNameSpace ) )
                {
                    // クラス内のクラスだった場合
                    object classObject = fields[ i ].GetValue( csharp );

                    // FieldInfo取得
                    field = this.GetFieldByName( classObject.GetType(), name );
                    // A direct hit on the nested object stores the value and ends the search over
                    // the remaining fields of this object.
                    if ( field != null )
                    {
                        //代入
                        SetValueFromDataRow( field, classObject, dataRow[ name ] );
                        break;
                    }

                    // 存在しない場合はクラス内を再帰的に検索
                    field = this.FindSetField( classObject, classObject.GetType(), name, dataRow );
                    // Otherwise the nested object is searched one level deeper in the same way,
                    // and a match found there also stops the loop.
                    if ( field != null )
                    {
                        break;
                    }

                }
                else
                {
                    // Value-type and string fields hold no nested objects, so there is nothing to
                    // search in them.
                    continue;
                }

            }

            return field;
        }

        #endregion

        #region 配置順対応
        #region Cobol情報取得
        /// <summary>
        /// Cobolクラスの情報をClass型配列で返します。
        /// (配置順に合わせてCobolClassにデータを格納します)
        /// </summary>
        /// <param name="dataSet">移行先の情報が格納されているDataSet情報</param>
        /// <returns>Cobolクラスオブジェクトへの情報格納が完了した配列情報</returns>
        public T[] ToCSharpOrder( DataSet dataSet )
        {
            // Same table selection and checks as ToCSharp(DataSet), but the columns are assigned
            // by position through DataTableToListOrder instead of by name.
            if ( dataSet.Tables.Count == 0 )
            {
                // DataSet にテーブルが無い場合は例外とする
                throw new ArgumentException( "DataSet に DataTable が存在しません。" );
            }

            List<T> list = new List<T>();
            // Cobolクラス情報取得
            Type type = typeof( T );
            DataTable dataTable = dataSet.Tables[ 0 ];

            // DataTableからクラスをListに格納
            this.DataTableToListOrder( list, dataTable, type );

            // リストからCobolクラス配列を作り返す
            return list.ToArray();

        }

        /// <summary>
        /// Cobolクラスの情報をClass型配列で返します。
        /// (配置順に合わせてCobolClassにデータを格納します)
        /// </summary>
        /// <param name="dataSet">移行先の情報が格納されているDataSet情報</param>
        /// <param name="tableName">移行先の情報が格納されているテーブル名</param>
        /// <returns>Cobolクラスオブジェクトへの情報格納が完了した配列情報</returns>
        public T[] ToCSharpOrder( DataSet dataSet, string tableName )
        {
            if ( dataSet.Tables.Count == 0 )
            {
                // DataSet にテーブルが無い場合は例外とする
                throw new ArgumentException( "DataSet に DataTable が存在しません。" );
            }

            if ( dataSet.Tables.IndexOf( tableName ) < 0 )
            {
                // 名前が該当するテーブルが無い場合は例外とする
                throw new ArgumentException( "DataSet に指定の DataTable が含まれていません。" + tableName );
            }

            List<T> list = new List<T>();
            // Cobolクラス情報取得
            Type type = typeof( T );

            int index = dataSet.Tables.IndexOf( tableName );
            DataTable dataTable = dataSet.Tables[ index ];

            // DataTableからクラスをListに格納
            this.DataTableToListOrder( list, dataTable, type );

            // リストからCobolクラス配列を作り返す
            return list.ToArray();

        }

        /// <summary>
        /// Cobolクラスの情報をClass型配列で返します。
        /// (配置順に合わせてCobolClassにデータを格納します)
        /// </summary>
        /// <param name="dataSet">移行先の情報が格納されているDataSet情報</param>
        /// <param name="tableIndex">移行先の情報が格納されているテーブルのインデックス</param>
        /// <returns>Cobolクラスオブジェクトへの情報格納が完了した配列情報</returns>
        public T[] ToCSharpOrder( DataSet dataSet, int tableIndex )
        {
            if ( dataSet.Tables.Count == 0 )
            {
                // DataSet にテーブルが無い場合は例外とする
                throw new ArgumentException( "DataSet に DataTable が存在しません。" );
            }

            if ( dataSet.Tables.Count <= tableIndex )
            {
                // インデックスが格納数以上の場合は例外とする
                throw new ArgumentException( "DataSet に指定の DataTable が存在しません。" + tableIndex.ToString() );
            }

            List<T> list = new List<T>();
            // Cobolクラス情報取得
            Type type = typeof( T );
            DataTable dataTable = dataSet.Tables[ tableIndex ];

            // DataTableからクラスをListに格納
            this.DataTableToListOrder( list, dataTable, type );

            // リストからCobolクラス配列を作り返す
            return list.ToArray();

        }

        /// <summary>
        /// Cobolクラスの情報をClass型配列で返します。
        /// (配置順に合わせてCobolClassにデータを格納します)
        /// </summary>
        /// <param name="dataTable">移行先の情報</param>
        /// <returns>Cobolクラスオブジェクトへの情報格納が完了した配列情報</returns>
        public T[] ToCSharpOrder( DataTable dataTable )
        {
            // A table with no rows produces an empty array without building any field list.
            List<T> list = new List<T>();
            // Cobolクラス情報取得
            Type type = typeof( T );

            // DataTableからクラスをListに格納
            this.DataTableToListOrder( list, dataTable, type );

            // リストからCobolクラス配列を作り返す
            return list.ToArray();

        }

        /// <summary>
        /// Cobolクラスの情報を返します。
        /// (配置順に合わせてCobolClassにデータを格納します)
        /// </summary>
        /// <param name="dataRow">移行先の情報</param>
        /// <returns>Cobolクラスオブジェクトへの情報格納が完了した情報</returns>
        public T ToCSharpOrder( DataRow dataRow )
        {
            // The two lists are created on first use and kept on the instance, so every order-mode
            // call reuses them; each entry in _fieldList is paired with the owning object at the
            // same index in _setValueList.
            if ( this._fieldList == null )
            {
                this._fieldList = new List<FieldInfo>();
            }

            if ( this._setValueList == null )
            {
                this._setValueList = new List<object>();
            }

            // Clearing is required because FindFieldOrder only appends: entries left from an
            // earlier call would shift every position and point at objects of an older instance.
            this._fieldList.Clear();
            this._setValueList.Clear();

            Type type = typeof( T );
            // Cobolクラス情報取得
            T CobolClass = new T();

            // 初期化
            this.FieldToInstance( CobolClass, type );

            // Class内の順序でListに所有オブジェクトと値の組み合わせを格納し
            this.FindFieldOrder( CobolClass, type );

            // 順序により代入
            object[] objArray = dataRow.ItemArray;
            // Column i goes to the i-th leaf field collected by FindFieldOrder, and is set on the
            // object stored at the same index in _setValueList, which may be a nested object
            // rather than the top-level instance.
            for ( int i = 0; i < objArray.Length; i++ )
            {
                // Columns beyond the number of leaf fields are ignored: with 5 columns and 3 leaf
                // fields, columns 0 to 2 are assigned and 3 and 4 are dropped; with fewer columns
                // than fields, the remaining fields keep their initialized values.
                if ( i > this._fieldList.Count - 1 )
                {
                    break;
                }

                SetValueFromDataRow( this._fieldList[ i ], this._setValueList[ i ], dataRow[ i ] );
            }

            // Cobolクラスを返す
            return CobolClass;
        }
        #endregion

        #region Class情報格納処理
        /// <summary>
        /// DataTableからCobolクラスへ変換しリストに格納します。
        /// (配置順に合わせてCobolClassにデータを格納します)
        /// </summary>
        /// <param name="list">変換後のCobolクラスを格納するList(ジェネリック)</param>
        /// <param name="dataTable">移行先の情報</param>
        /// <param name="type">移行先Typeオブジェクト</param>
        private void DataTableToListOrder( List<T> list, DataTable dataTable, Type type )
        {
            // Runs the per-row steps of ToCSharpOrder(DataRow) for every row of the table,
            // building a fresh instance and a fresh field list for each row and adding the
            // instances in row order.
            if ( this._fieldList == null )
            {
                this._fieldList = new List<FieldInfo>();
            }

            if ( this._setValueList == null )
            {
                this._setValueList = new List<object>();
            }

            // DataTableからCobolクラスへ情報を格納
            foreach ( DataRow dataRow in dataTable.Rows )
            {
                // The lists are rebuilt for each row because _setValueList holds the owner objects
                // of the current instance; reusing the previous row's entries would write into the
                // previous row's instance.
                this._fieldList.Clear();
                this._setValueList.Clear();

                //DataTable情報からType→メンバクラス情報取得
                T csharp = new T();

                // 初期化
                this.FieldToInstance( csharp, type );

                // Class内の順序でListに所有オブジェクトと値の組み合わせを格納し
                this.FindFieldOrder( csharp, type );

                // 順序により代入
                for ( int i = 0; i < dataTable.Columns.Count; i++ )
                {
                    // The loop is bounded by both the column count and the leaf-field count,
                    // exactly as in ToCSharpOrder(DataRow).
                    if ( i > this._fieldList.Count - 1 )
                    {
                        break;
                    }

                    SetValueFromDataRow( this._fieldList[ i ], this._setValueList[ i ], dataRow[ i ] );
                }


                // Cobolクラスを格納
                list.Add( csharp );

            }
        }

        /// <summary>
        /// 配列あるいはクラスオブジェクト中のFiledを再帰的に取得してListに格納します。
        /// Class内の順序でListに所有オブジェクトと値の組み合わせを格納する。
        /// </summary>
        /// <param name="csharp">対象のオブジェクト</param>
        /// <param name="type">対象のType</param>
        /// <returns>取得したFiled情報</returns>
        private FieldInfo FindFieldOrder( object csharp, Type type )
        {
            //メンバ名称よりfield情報を探し出す
            FieldInfo field = null;
            // FieldInfo取得
            FieldInfo[] fields = type.GetFields(
                                              BindingFlags.Public |
                                              BindingFlags.NonPublic |
                                              BindingFlags.Instance ); // Instance 必須

            // 一致するまで繰り返す
            for ( int i = 0; i < fields.Length; i++ )
            {
                // Flattens an object into its leaf fields, depth first, in the order GetFields
                // returns them: arrays expand element by element, non-string class fields are
                // entered recursively, and every other field (value types and strings) is appended
                // together with its owning object. For T { int A; Sub S; int D } with Sub { int B;
                // string C }, the list becomes A, S.B, S.C, D, so column 1 is written to B on the
                // S instance.
                if ( fields[ i ].FieldType.IsArray )
                {
                    // Arrayを指定し要素情報を取得
                    Array array = fields[ i ].GetValue( csharp ) as Array;

                    // 要素の数だけ再帰処理
                    for ( int j = 0; j < array.Length; j++ )
                    {
                        // 要素内の全Fieldを先頭から順に格納する(配列・クラスは再帰)
                        field = this.FindFieldOrder( array.GetValue( j ), array.GetValue( j ).GetType() );
                    }

                }
                else if ( fields[ i ].FieldType.IsClass &&
                          !fields[ i ].FieldType.FullName.Equals( StringNameSpace ) )
                {
                    // クラス内のクラスだった場合
                    object classObject = fields[ i ].GetValue( csharp );
                    // The nested object must be non-null for GetType to work, which holds after
                    // FieldToInstance has run on the top-level instance.
                    field = this.FindFieldOrder( classObject, classObject.GetType() );

                }
                else
                {
                    // フィールドの参照
                    this._fieldList.Add( fields[ i ] );
                    // The owner is stored with the field because FieldInfo.SetValue needs the
                    // exact instance that holds the field, and for nested leaves that is not the
                    // top-level T.
                    this._setValueList.Add( csharp );
                }

            }

            return field;
        }

        #region 初期化
        /// <summary>
        /// Objectにフィールド情報(Type)の初期化を行います
        /// </summary>
        /// <param name="csharp">初期化対象のオブジェクト</param>
        /// <param name="type">対象オブジェクトのType(変数)情報</param>
        private void FieldToInstance( object csharp, Type type )
        {
            // FieldInfoを取得しインスタンスを生成する
            FieldInfo[] fields = type.GetFields(
                                              BindingFlags.Public |
                                              BindingFlags.NonPublic |
                                              BindingFlags.Instance ); // Instance 必須

            // Prepares a new object for both matching modes: array fields get each element
            // created, class-typed fields, strings included, get a fresh value, and value-type
            // fields are left untouched. An array field must already hold an array, since only its
            // existing slots are filled and its length is taken as given.
            for ( int i = 0; i < fields.Length; i++ )
            {
                if ( fields[ i ].FieldType.IsArray )
                {
                    // Arrayを指定
                    this.CreateArray( csharp, fields[ i ] );
                }
                else if ( fields[ i ].FieldType.IsClass )
                {
                    // Any existing value of a class field is replaced by a new instance, which is
                    // then initialized recursively, so the field types reached this way must not
                    // lead back to a type already being initialized, or the recursion never ends.
                    CreateClass( csharp, fields[ i ] );
                }

            }
        }

        /// <summary>
        /// オブジェクト中の配列変数情報よりオブジェクトを作成します。
        /// </summary>
        /// <param name="csharp">インスタンスを作成するオブジェクト</param>
        /// <param name="field">変数情報(配列型)</param>
        private void CreateArray( object csharp, FieldInfo field )
        {
            // Fills every slot of an existing array field with a new element whose type is found
            // by name from the array's type.
            Type type = field.FieldType;
            // Arrayを指定
            Array array = field.GetValue( csharp ) as Array;

            // 配列型の名称から[]を取り除く
            string typeFullName = type.FullName;
            // The element type name is the text before the first '[': for the array type Ns.Rec[]
            // it is Ns.Rec.
            string baseTypeFullName = typeFullName.Split( '[' )[ 0 ];

            // 各要素へ繰り返し処理を行う
            for ( int i = 0; i < array.Length; i++ )
            {
                // String型の場合は空文字を設定する
                if ( baseTypeFullName.Equals( StringNameSpace ) )
                {
                    // String elements become empty text instead of an instance created by name.
                    array.SetValue( string.Empty, i );
                    continue;
                }

                // The element is created by name from the assembly that holds the array type,
                // using its parameterless constructor; Unwrap returns the created object itself.
                ObjectHandle objectHandle = Activator.CreateInstance( type.Assembly.FullName,
                                                                      baseTypeFullName );


                // 配列要素に格納
                object obj = objectHandle.Unwrap();
                array.SetValue( obj, i );

                // 初期化された要素内の配列初期化を行う
                this.FieldToInstance( obj, obj.GetType() );

            }
        }


        /// <summary>
        /// オブジェクト中のclass変数(コモン変数含む)情報よりオブジェクトを作成します。
        /// </summary>
        /// <param name="csharp">インスタンスを作成するオブジェクト</param>
        /// <param name="field">変数情報(class型)</param>
        private void CreateClass( object csharp, FieldInfo field )
        {

            // Gives one class-typed field a new value: empty text for a string, otherwise a new
            // instance created by name from the field type's assembly, which is then initialized
            // recursively so its own arrays and nested classes exist before any matching reads
            // them.
            Type type = field.FieldType;
            string typeFullName = type.FullName;

            // String型の場合は空文字を設定する
            if ( typeFullName.Equals( StringNameSpace ) )
            {
                field.SetValue( csharp, string.Empty );
                return;
            }


            ObjectHandle objectHandle = Activator.CreateInstance( type.Assembly.FullName,
                                                                       typeFullName );
            object obj = objectHandle.Unwrap();
            field.SetValue( csharp, obj );

            // 初期化
            this.FieldToInstance( obj, obj.GetType() );
        }

        #endregion
        #endregion

        #endregion
    }
    #endregion

}
