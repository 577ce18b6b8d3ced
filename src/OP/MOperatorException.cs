using MelvaRa.Common;

namespace MelvaRa.OP
{
    /// <summary>
    /// Turns a status code of the library into an exception: 0 returns, any other code throws a
    /// MelvaRa.Common.MvpException carrying the code and its text. MvpAPI.IsOpenException = false
    /// turns the exceptions off.
    /// </summary>
    public static class MOperatorException
    {
        public static void throwOperator(int errCode)
        {
            if (!MvpAPI.IsError(errCode) || !MvpAPI.IsOpenException)
            {
                return;
            }
            throw new MvpException(errCode, MvpAPI.GetErrorMessage(errCode), null);
        }

        public static void throwOperator(ErrorInfoEnum errCode)
        {
            throwOperator((int)errCode);
        }
    }
}
