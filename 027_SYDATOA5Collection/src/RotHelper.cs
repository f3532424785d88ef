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
                Guid gObject = new Guid(guid);
                IntPtr p = IntPtr.Zero;
                Ole32.GetActiveObject(ref gObject, p, out pFitObject);
                obj = Marshal.GetObjectForIUnknown(pFitObject);

                return obj;
            }
            catch (Exception ex)
            {
                throw new Exception("从Rot表中获取对象出错！错误：\n" + ex.Message);
            }
        }
    }
}
