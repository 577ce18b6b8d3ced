/*
 * Helpers for native integer error codes: zero means success, messages are looked up through one
 * shared ToolInterfaceTool instance, and the ErrorMessage overloads pass codes on to
 * MOperatorException.throwOperator.
 */
using MelvaRa.OP;
using MelvaRa.ToolInterface;
using System;

namespace MelvaRa.Common
{
    public class MvpAPI
    {
		private static ToolInterfaceTool tool = new MelvaRa.ToolInterface.ToolInterfaceTool();

		public static bool IsOpenException = true;


		internal static bool IsError(int err)
		{
			if (err != 0) return true; return false;
		}

		internal static string GetErrorMessage(int err)
		{
			string info = "";
			tool.mvpGetErrorInfo(err, ref info);
			return info;
		}

		/// <summary>
		/// index counts stack frames from here: 0 is GetLocalName itself and 1, the default, is its
		/// caller.
		/// </summary>
		internal static string GetLocalName(int index = 1)
		{
			string Name = System.Reflection.MethodBase.GetCurrentMethod().Name;
			System.Diagnostics.StackTrace trace = new System.Diagnostics.StackTrace(true);
			//   返回指定堆彀上的调用方的方法信息
			System.Reflection.MethodBase FLocalMethod = trace.GetFrame(index).GetMethod();
			Name = FLocalMethod.Name;

			return Name;
		}

     

        /// <summary>
        /// The delegate is run first, and the code it returns is what gets passed on.
        /// </summary>
        public static void ErrorMessage(Func<ErrorInfoEnum> method)
	    {
			MOperatorException.throwOperator(method());
	    }

        public static void ErrorMessage(ErrorInfoEnum errCode)
        {
			MOperatorException.throwOperator(errCode);
        }

        public static void ErrorMessage(int errCode)
        {
			MOperatorException.throwOperator(errCode);
		}

	}
}
