// Stand-in for Enterprise Library Policy Injection (not served by any registry). Create<T>() builds a T; when
// T is a MarshalByRefObject it returns a transparent proxy (System.Runtime.Remoting RealProxy) that runs, around
// each call of a member the <policyInjection> configuration matches, that policy's call handlers in Order and
// then the member itself. A member's exception reaches the handlers as IMethodReturn.Exception.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Microsoft.Practices.EnterpriseLibrary.PolicyInjection.Configuration;
using Microsoft.Practices.Unity.InterceptionExtension;

namespace Microsoft.Practices.EnterpriseLibrary.PolicyInjection
{
    public static class PolicyInjection
    {
        public static T Create<T>()
        {
            T target = Activator.CreateInstance<T>();
            var marshalled = target as MarshalByRefObject;
            if (marshalled == null)
                return target;
            var settings = ConfigurationManager.GetSection(PolicyInjectionSettings.SectionName) as PolicyInjectionSettings;
            return (T)new InterceptingProxy(marshalled, typeof(T), settings ?? new PolicyInjectionSettings()).GetTransparentProxy();
        }

        private sealed class InterceptingProxy : RealProxy
        {
            private readonly MarshalByRefObject m_Target;
            private readonly PolicyInjectionSettings m_Settings;

            public InterceptingProxy(MarshalByRefObject target, Type type, PolicyInjectionSettings settings)
                : base(type)
            {
                m_Target = target;
                m_Settings = settings;
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var input = new MethodInvocation(m_Target, call.MethodBase, call.Args);
                List<ICallHandler> handlers = m_Settings.HandlersFor(call.MethodBase).OrderBy(h => h.Order).ToList();

                int next = 0;
                GetNextHandlerDelegate getNext = null;
                getNext = () => next < handlers.Count ? handlers[next++].Invoke : (InvokeHandlerDelegate)InvokeTarget;
                IMethodReturn result = getNext()(input, getNext);

                if (result.Exception != null)
                    return new ReturnMessage(result.Exception, call);
                return new ReturnMessage(result.ReturnValue, input.Arguments, input.Arguments.Length, call.LogicalCallContext, call);
            }

            private static IMethodReturn InvokeTarget(IMethodInvocation input, GetNextHandlerDelegate getNext)
            {
                try
                {
                    return input.CreateMethodReturn(input.MethodBase.Invoke(input.Target, input.Arguments), input.Arguments);
                }
                catch (TargetInvocationException ex)
                {
                    return input.CreateExceptionMethodReturn(ex.InnerException);
                }
            }
        }

        private sealed class MethodInvocation : IMethodInvocation
        {
            public MethodInvocation(object target, MethodBase method, object[] arguments)
            {
                Target = target;
                MethodBase = method;
                Arguments = arguments;
            }

            public MethodBase MethodBase { get; private set; }
            public object[] Arguments { get; private set; }
            public object Target { get; private set; }

            /// <summary>
            /// The outputs argument is ignored in this stub, whereas Unity's return object keeps
            /// them as its Outputs. Here a call's ref and out values reach the caller through
            /// input.Arguments, which reflection's Invoke writes back into and which Invoke then
            /// passes to the ReturnMessage.
            /// </summary>
            public IMethodReturn CreateMethodReturn(object returnValue, params object[] outputs)
            {
                return new MethodReturn { ReturnValue = returnValue };
            }

            public IMethodReturn CreateExceptionMethodReturn(Exception ex)
            {
                return new MethodReturn { Exception = ex };
            }
        }

        private sealed class MethodReturn : IMethodReturn
        {
            public object ReturnValue { get; set; }
            public Exception Exception { get; set; }
        }
    }
}
