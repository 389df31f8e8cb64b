/*
 * Wraps each intercepted call in policy injection, timing it and logging the elapsed milliseconds
 * with the method name. If the call threw, it builds a new instance of the method's declared
 * return type as a BaseResult and appends the error text to its Message. It then logs the
 * exception, sets Status to false and returns that result in place of the exception.
 */
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.PolicyInjection.Configuration;
using Microsoft.Practices.Unity.InterceptionExtension;
using Daldezo.ResumeParse.Service.Common;
using Daldezo.ResumeParse.Service.Contract.Result;
using System;
using System.Collections.Specialized;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Daldezo.ResumeParse.Service.Provider.PublicControl
{
    [ConfigurationElementType(typeof(CustomCallHandlerData))]
    public class PublicControlCallHandler : ICallHandler
    {
        /// <summary>
        /// Stays 0 unless set through Order; the constructor does not read the configured values.
        /// </summary>
        int order = 0;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PublicControlCallHandler(NameValueCollection nameValueCollection)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IMethodReturn Invoke(IMethodInvocation input, GetNextHandlerDelegate getNext)
        {
            //处理前
            DateTime now = DateTime.Now;

            //调用后续的Handler或者Target Method
            IMethodReturn methodReturn = getNext()(input, getNext);

            DateTime end = DateTime.Now;
            // Elapsed time uses wall-clock DateTime.Now, so a call from 10.000s to 10.015s logs
            // about 15ms.
            LogHelper.AddLog(string.Format("{0}{1}时间:{2}ms", Environment.NewLine, input.MethodBase.Name, (end - now).TotalMilliseconds.ToString()), false);

            //异常处理
            if (methodReturn.Exception != null)
            {
                MethodInfo methodInfo = MethodBase.GetMethodFromHandle(input.MethodBase.MethodHandle) as MethodInfo;
                // Creates the result through the return type's parameterless constructor, looked
                // up by full name in its own assembly.
                BaseResult result = methodInfo.ReturnType.Assembly.CreateInstance(methodInfo.ReturnType.FullName) as BaseResult;
                ResultException exception = methodReturn.Exception as ResultException;
                if (exception != null)
                {
                    // A ResultException adds only its result message, while other exceptions add
                    // their full ToString text with stack trace.
                    result.Message += exception.GetResultMsg();
                }
                else
                {
                    result.Message += methodReturn.Exception.ToString();
                }
                LogHelper.AddLog(methodReturn.Exception);
                result.Status = false;
                // Passes the original arguments along, so the caller gets a failed result instead
                // of the thrown exception.
                methodReturn = input.CreateMethodReturn(result, input.Arguments);
            }
            return methodReturn;
        }

        /// <summary>
        /// Interception reads this value to place the handler among other call handlers.
        /// </summary>
        public int Order
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.order;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.order = value;
            }
        }
    }
}
