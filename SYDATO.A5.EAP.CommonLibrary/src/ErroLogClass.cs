using System;
using System.IO;
using System.Runtime.InteropServices;

namespace SYDATO.A5.EAP.CommonLibrary
{
    /// <summary>Appends library errors to EAPLib.log in the temporary folder.</summary>
    public static class ErroLogClass
    {
        public static string LogFile { get { return Path.Combine(Path.GetTempPath(), "EAPLib.log"); } }

        public static void WriteErroMessage(Exception ex)
        {
            try
            {
                File.AppendAllText(LogFile, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}{2}", DateTime.Now, ex, Environment.NewLine));
            }
            catch (IOException)
            {
            }
        }
    }

    /// <summary>An error reported by the PLM server or by the library's own rules.</summary>
    public class GalvazoException : Exception
    {
        public GalvazoException(string message) : base(message) { }
        public GalvazoException(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>Turns server (COM) errors into GalvazoException; other exceptions pass unchanged.</summary>
    public class GalvazoExceptionManager
    {
        public static GalvazoExceptionManager Instance { get; } = new GalvazoExceptionManager();

        public Exception TransformException(Exception ex)
        {
            if (ex is GalvazoException) return ex;
            if (ex is COMException || ex is System.Reflection.TargetInvocationException && ex.InnerException is COMException)
                return new GalvazoException((ex as COMException ?? (COMException)ex.InnerException).Message, ex);
            return ex;
        }
    }
}
