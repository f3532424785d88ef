/*
 * Declares three enumerations. The first two are exposed to COM with fixed GUIDs, so their numeric
 * values act as a contract with COM callers; the third is not COM-visible.
 */
using System;
using System.Runtime.InteropServices;

namespace SYDATO.A5.CAD.Integration.Common
{
    /// <summary>
    /// CAD集成的类型枚举
    /// </summary>
    [Guid("1F7E50A1-E9AC-4BB0-A901-9738EA35D703")]
    [ComVisible(true)]
    public enum EnumPropertyType
    {
        Unkonwn = 0,
        String = 1,
        /// <summary>
        /// The values are not consecutive, so conversions must use these exact numbers rather than
        /// the member's position.
        /// </summary>
        Int = 5,
        Float = 10,
    }

    [Guid("9C050F66-ED30-45D8-A428-B811704B331A")]
    [ComVisible(true)]
    public enum EnumCADIntegrationType
    {
        UnknownIntegration = -1,
        AutoCADIntegration = 0,
        CAD2DIntegration = 1,
        CAD3DIntegration = 2,
        CADCAPPIntegration = 3,
        OtherIntegration = 4,
        NotIntegration = 5
    }
    public enum EnumReflectionWay
    {
        Interface=0,
        Class=1
    }
}
