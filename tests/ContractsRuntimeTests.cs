using System;
using System.Diagnostics.Contracts;
using Xunit;

namespace Tests
{
    public class ContractsRuntimeTests
    {
        [Fact]
        public void AssumeFalseThrowsUnlessAHandlerMarksItHandled()
        {
            var thrown = Assert.ThrowsAny<Exception>(() => __ContractsRuntime.Assume(false, "must hold", "x > 0"));
            Assert.Contains("must hold", thrown.Message);

            EventHandler<ContractFailedEventArgs> handler = (s, e) => e.SetHandled();
            Contract.ContractFailed += handler;
            try
            {
                __ContractsRuntime.Assume(false, "must hold", "x > 0");
            }
            finally
            {
                Contract.ContractFailed -= handler;
            }
        }
    }
}
