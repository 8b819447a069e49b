// Part of the stand-in Visual Studio (not the real host): hands the calls that the add-in
// makes on an EnvDTE or VSLangProj interface to a small class that has members of the same
// names, so that the stand-in holds only the members that the add-in calls.
using System;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace VisualStudio
{
	internal class Forwarder : RealProxy
	{
		private readonly object target;

		private Forwarder(Type type, object target) : base(type)
		{
			this.target = target;
		}

		/// <summary>
		/// The object seen through the interface type, or the object itself where it already
		/// is one.
		/// </summary>
		public static object As(Type type, object target)
		{
			if (target == null || !type.IsInterface || type.IsInstanceOfType(target))
				return target;
			return new Forwarder(type, target).GetTransparentProxy();
		}

		public static T As<T>(object target)
		{
			return (T)As(typeof(T), target);
		}

		public override IMessage Invoke(IMessage msg)
		{
			IMethodCallMessage call = (IMethodCallMessage)msg;
			MethodInfo method = (MethodInfo)call.MethodBase;
			object[] args = call.Args;
			try
			{
				object result = Dispatch(method, args);
				return new ReturnMessage(As(method.ReturnType, result), args, args.Length, call.LogicalCallContext, call);
			}
			catch (TargetInvocationException e)
			{
				return new ReturnMessage(e.InnerException, call);
			}
			catch (Exception e)
			{
				return new ReturnMessage(e, call);
			}
		}

		private object Dispatch(MethodInfo method, object[] args)
		{
			if (method.DeclaringType == typeof(object))
				return method.Invoke(target, args);
			Type type = target.GetType();
			string name = method.Name;
			foreach (MethodInfo m in type.GetMethods())
			{
				if (m.Name == name && m.GetParameters().Length == args.Length)
					return m.Invoke(target, args);
			}
			if (name.StartsWith("get_") || name.StartsWith("set_"))
			{
				PropertyInfo property = type.GetProperty(name.Substring(4));
				if (property != null)
				{
					if (name.StartsWith("get_"))
						return property.GetValue(target, null);
					property.SetValue(target, args[args.Length - 1], null);
					return null;
				}
			}
			throw new NotImplementedException("The stand-in Visual Studio has no " + method.DeclaringType.Name + "." + name);
		}
	}
}
