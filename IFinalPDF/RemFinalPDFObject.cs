using System;

namespace IFinalPDF
{
    /// <summary>
    /// The object the final-PDF server publishes over .NET Remoting (tcp, "remFinalPDF"); the server supplies SetFinalPDF.
    /// </summary>
    public abstract class RemFinalPDFObject : MarshalByRefObject
    {
        public abstract FinalPDFResult SetFinalPDF(string ProjectNo, string FinalID);
    }

    [Serializable]
    public struct FinalPDFResult
    {
        public string ProjectNo;
        public string FinalID;
        public int CurrentPage;
        public FinalStatus Status;
        public string Exception;
    }

    public enum FinalStatus
    {
        Normal,
        Waitting,
        Error
    }
}
