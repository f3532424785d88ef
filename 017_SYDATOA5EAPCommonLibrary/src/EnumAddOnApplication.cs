namespace SYDATO.A5.EAP.CommonLibrary
{
    /// <summary>
    /// CAD的扩展应用程序类型
    /// </summary>
    public enum EnumAddOnApplication
    {
        /// <summary>
        /// CAXA电子图板
        /// </summary>
        CAXADRAFT = 1,
        /// <summary>
        /// CAXA电子图版机械版
        /// </summary>
        CAXADRAFTMECHANICAL,
        /// <summary>
        /// CAXA电子图版机械版教育版
        /// </summary>
        CAXADRAFTMECHANICAL_EDU,
        /// <summary>
        /// CAXA电子图版工艺版
        /// </summary>
        CAXADRAFTPROCESS,
        /// <summary>
        /// CAXA电子图版工艺版教育版
        /// </summary>
        CAXADRAFTPROCESSEDU,
        /// <summary>
        /// SYDATOIronCAD
        /// </summary>
        CAXAIRONCAD,
        /// <summary>
        /// SYDATOIronCAD教育版
        /// </summary>
        CAXAIRONCADEDU,
        /// <summary>
        /// IronCAD
        /// </summary>
        IRONCAD,
        /// <summary>
        /// CAXA电子图板机械版-CXIC
        /// </summary>
        CAXADRAFTMECHANICALCXIC,
        /// <summary>
        /// CAXA电子图版机械版教育版-CXIC
        /// </summary>
        CAXADRAFTMECHANICALCXICEDU,
        /// <summary>
        /// CAXA电子图版机械版-CXIC联合
        /// </summary>
        CAXADRAFTMECHANICALCXICINT,
        /// <summary>
        /// CAXA电子图版机械版教育版-CXIC联合
        /// </summary>
        CAXADRAFTMECHANICALCXICINTEDU,

    }
}
