// Stand-in for Unity Interception's call-handler pipeline types (not served by any registry): a call handler
// gets the call and a delegate for the rest of the pipeline, whose last step calls the target.
using System;
using System.Reflection;

namespace Microsoft.Practices.Unity.InterceptionExtension
{
    public interface ICallHandler
    {
        IMethodReturn Invoke(IMethodInvocation input, GetNextHandlerDelegate getNext);

        int Order { get; set; }
    }

    public interface IMethodInvocation
    {
        MethodBase MethodBase { get; }

        /// <summary>The call's arguments, in parameter order.</summary>
        object[] Arguments { get; }

        object Target { get; }

        IMethodReturn CreateMethodReturn(object returnValue, params object[] outputs);

        IMethodReturn CreateExceptionMethodReturn(Exception ex);
    }

    public interface IMethodReturn
    {
        object ReturnValue { get; set; }

        Exception Exception { get; set; }
    }

    public delegate IMethodReturn InvokeHandlerDelegate(IMethodInvocation input, GetNextHandlerDelegate getNext);

    public delegate InvokeHandlerDelegate GetNextHandlerDelegate();
}
