namespace SYDATO.A5.DesktopManager
{
    /// <summary>
    /// Values are explicit and grouped by range: drawings 5–11, templates 28–31, DWG 105–111, DXF
    /// 125–131, then IGS and BMP. Within a group a newer version has a higher value, so compare by
    /// value, not declaration order.
    /// </summary>
    public enum SaveDrawingType
    {
        // 默认另存类型
        CXDRAFT2011 = 11,			// SYDATO 电子图板另存 2011 文件(*.exb)
        CXDRAFT2009 = 10,			// SYDATO 电子图板另存 2009 文件(*.exb)
        CXEB2007 = 9,				// SYDATO 电子图板另存 2007 文件(*.exb)
        CXEB2005 = 8,				// SYDATO 电子图板另存 2005 文件(*.exb)
        CXEBXP = 7,					// SYDATO 电子图板另存 XP 文件(*.exb)
        CXEBV2 = 6,					// SYDATO 电子图板另存 V2 文件(*.exb)
        CXEB97 = 5,					// SYDATO 电子图板另存 97 文件(*.exb)
        // 模板另存类型
        CXDRAFT11TPL = 31,			// SYDATO 电子图板另存 2011 模板文件(*.tpl)
        /// <summary>
        /// Template values equal the matching drawing value plus 20, e.g. drawing 2009 is 10,
        /// template 2009 is 30.
        /// </summary>
        CXDRAFT09TPL = 30,			// SYDATO 电子图板另存 2009 模板文件(*.tpl)
        CXEB2007TPL = 29,			// SYDATO 电子图板另存 2007 模板文件(*.tpl)
        CXEB2005TPL = 28,			// SYDATO 电子图板另存 2005 模板文件(*.tpl)
        // DWG另存类型
        CXDWG2010 = 111,			// SYDATO 电子图板另存 DWG2010 文件(*.dwg)
        CXDWG2007 = 110,			// SYDATO 电子图板另存 DWG2007 文件(*.dwg)
        CXDWG2004 = 109,			// SYDATO 电子图板另存 DWG2004 文件(*.dwg)
        CXDWG2000 = 108,			// SYDATO 电子图板另存 DWG2000 文件(*.dwg)
        CXDWGR14 = 107,				// SYDATO 电子图板另存 DWGR14 文件(*.dwg)
        CXDWGR13 = 106,				// SYDATO 电子图板另存 DWGR13 文件(*.dwg)
        CXDWGR12= 105,                 // SYDATO 电子图板另存 DWGR12 文件(*.dwg)
        // DXF另存类型
        CXDXF2010 = 131,			// SYDATO 电子图板另存 DXF2010 文件(*.dxf)
        /// <summary>
        /// DXF values equal the matching DWG value plus 20, e.g. DWG2007 is 110, DXF2007 is 130.
        /// </summary>
        CXDXF2007 = 130,			// SYDATO 电子图板另存 DXF2007 文件(*.dxf)
        CXDXF2004 = 129,			// SYDATO 电子图板另存 DXF2004 文件(*.dxf)
        CXDXF2000 = 128,			// SYDATO 电子图板另存 DXF2000 文件(*.dxf)
        CXDXFR14 = 127,				// SYDATO 电子图板另存 DXFR14 文件(*.dxf)
        CXDXFR13 = 126,				// SYDATO 电子图板另存 DXFR13 文件(*.dxf)
        CXDXFR12 = 125,                 // SYDATO 电子图板另存 DXFR12 文件(*.dxf)
        // IGS文件类型
        CXIGS = 1000,				// SYDATO 电子图板另存 IGS文件(*.igs)
        // bmp文件类型
        CXBMP = 1001					// SYDATO 电子图板另存 bmp文件(*.bmp)
    }
}
