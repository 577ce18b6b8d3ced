/*
 * An exception that carries an integer error code along with its message; the code is -1 unless
 * the constructor that takes a code is used.
 */
using MelvaRa.ToolInterface;
using System;

namespace MelvaRa.Common
{
	public class MvpException : ApplicationException
	{
		private int err = 0;

		public MvpException(string sInfo) : base(sInfo)
		{
			this.err = -1;
		}

		public MvpException(string sInfo, Exception inner) : base(sInfo, inner)
		{
			this.err = -1;
		}

		public MvpException()
		{
			this.err = -1;
		}

		public MvpException(int err, string sInfo, Exception inner) : this(sInfo, inner)
		{
			this.err = err;
		}

		public int GetErrorCode()
		{
			return this.err;
		}

		public string GetErrorMessage()
		{
			return this.Message;
		}
	}
}
