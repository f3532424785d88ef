/*
 * Registers objects in the COM Running Object Table and fetches them from it. RegRot_NewGuid files
 * an object under an item moniker built from a GUID and returns the ROT cookie, which must later
 * be passed to UnRegisterRot. FintRot looks an object up by a CLSID string through
 * GetActiveObject.
 */
using System;
using System.Runtime.InteropServices;

namespace SYDATO.A5.Collection
{
    /// <summary>
    /// 从活动对象表中获取对象，主要用于COM使用
    /// </summary>
    public class RotHelper
    {
        /// <summary>
        /// Created eagerly with the type; the instance methods keep no state, so the single
        /// instance serves only as an access point.
        /// </summary>
        private static readonly RotHelper instance = new RotHelper();

        /// <summary>
        /// 共用的实例
        /// </summary>
        public static RotHelper Instance { get { return instance; } }

        /// <summary>
        /// 把对象以给定的新GUID注册到Running Object Table（GetActiveObject/FintRot可按此GUID找到它）
        /// </summary>
        /// <returns>注销时所用的注册句柄</returns>
        public IntPtr RegRot_NewGuid(object obj, ref Guid guid)
        {
            System.Runtime.InteropServices.ComTypes.IRunningObjectTable rot;
            System.Runtime.InteropServices.ComTypes.IMoniker moniker;
            Marshal.ThrowExceptionForHR(Ole32.GetRunningObjectTable(0, out rot));
            // The item is the GUID in braces form, with hyphens, behind a "!" delimiter.
            // ThrowExceptionForHR turns any failing HRESULT into an exception before Register
            // runs.
            Marshal.ThrowExceptionForHR(Ole32.CreateItemMoniker("!", guid.ToString("B"), out moniker));
            // ROTFLAGS_REGISTRATIONKEEPSALIVE
            return new IntPtr(rot.Register(1, obj, moniker));
        }

        /// <summary>
        /// 注销RegRot_NewGuid所注册的对象
        /// </summary>
        public void UnRegisterRot(IntPtr handle)
        {
            System.Runtime.InteropServices.ComTypes.IRunningObjectTable rot;
            // Revoke runs only when the table is obtained with S_OK, and otherwise nothing
            // happens; the handle must be the cookie returned by RegRot_NewGuid.
            if (Ole32.GetRunningObjectTable(0, out rot) == 0)
                rot.Revoke(handle.ToInt32());
        }

        /// <summary>
        /// 从Running Object Table中得到一个对象
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public static object FintRot(string guid)
        {
            try
            {
                object obj = null;

                IntPtr pFitObject = IntPtr.Zero;
                // A string that is not a valid GUID throws FormatException here, which the catch
                // below rewraps.
                Guid gObject = new Guid(guid);
                IntPtr p = IntPtr.Zero;
                Ole32.GetActiveObject(ref gObject, p, out pFitObject);
                obj = Marshal.GetObjectForIUnknown(pFitObject);

                return obj;
            }
            catch (Exception ex)
            {
                // Every exception from the steps above is rethrown as a plain Exception whose
                // message puts a fixed prefix before the original message.
                throw new Exception("从Rot表中获取对象出错！错误：\n" + ex.Message);
            }
        }
    }
}
