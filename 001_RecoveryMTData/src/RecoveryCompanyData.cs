/*
 * Carries one company's recovery outcome back to the form: the result code, the transactions still
 * present after deletion, and any caught exception. TransactionData holds one such leftover row as
 * read by the select.
 */
using System;
using System.Collections.Generic;

namespace RecoveryMTData
{
  public class RecoveryCompanyDataReturnData
  {
    public RecoveryResult Result { get; set; }

    public List<TransactionData> CouldNotDeleteTransactionList { get; set; }
    
    public Exception Exception { get; set; }
  }

  public class TransactionData
  {
    public long SeqTransaction { get; set; }
    public string InstitutionName { get; set; }
    public string AccountName { get; set; }
    public decimal YmdPayment { get; set; }
    public decimal TradeAmnt { get; set; }
    public string Remark { get; set; }
  }
}
