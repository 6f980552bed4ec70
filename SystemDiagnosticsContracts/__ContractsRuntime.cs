/*
 * Turns failed contract checks into the ContractHelper failure event and, when that event returns
 * a message, throws a private exception that carries the failure kind, user message and condition
 * text. Assume is the entry point: it reports only when its condition is false and passes no inner
 * exception.
 */
namespace System.Diagnostics.Contracts {
  internal static class __ContractsRuntime{
    internal static void ReportFailure(ContractFailureKind kind, string msg, string conditionTxt, Exception inner)
    {
      // A null result means nothing is thrown and the caller carries on after the failed check.
      string displayMessage = Internal.ContractHelper.RaiseContractFailedEvent(kind, msg, conditionTxt, inner);
      if (displayMessage != null) {
        TriggerFailure(kind, displayMessage, msg, conditionTxt, inner);
      }
    }
    internal static void TriggerFailure(ContractFailureKind kind, string msg, string userMessage, string conditionTxt, Exception inner)
    {
      // Here msg is the display text from the event, which becomes Exception.Message, while
      // userMessage keeps the caller's original text.
      throw new ContractException(kind, msg, userMessage, conditionTxt, inner);
    }
  
    [Serializable]
    private class ContractException : Exception
    {
      ContractFailureKind _Kind;
      string _UserMessage;
      string _Condition;
      public ContractException(ContractFailureKind kind, string failure, string usermsg, string condition, Exception inner)
        : base(failure, inner)    {
        this._Kind = kind;
        this._UserMessage = usermsg;
        this._Condition = condition;
      }
    }
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, 
      System.Runtime.ConstrainedExecution.Cer.MayFail)]
    internal static void Assume(bool condition, string msg, string conditionTxt) 
    {
      if (!condition)
      {
        ReportFailure(ContractFailureKind.Assume, msg, conditionTxt, null);
      }
    }    
  }
}
