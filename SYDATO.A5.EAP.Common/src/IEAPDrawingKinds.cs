using System.Runtime.InteropServices;

namespace SYDATO.A5.EAP.Common
{
    // The drawing, iteration, revision and folder kinds that the entities of 019 implement and the
    // desktop tests with "is". They add no member to the interface they extend.

    /// <summary>2D图纸</summary>
    [ComVisible(true)]
    public interface IEAP2DDrawingEntity : IEAPDrawingEntity { }

    /// <summary>工艺文件</summary>
    [ComVisible(true)]
    public interface IEAPCAPPDrawingEntity : IEAPDrawingEntity { }

    /// <summary>2D图纸的小版本</summary>
    [ComVisible(true)]
    public interface IEAP2DDrawingIteratorEntity : IEAPDrawingIteratorEntity { }

    /// <summary>3D图纸的小版本</summary>
    [ComVisible(true)]
    public interface IEAP3DDrawingIteratorEntity : IEAPDrawingIteratorEntity { }

    /// <summary>工艺文件的小版本</summary>
    [ComVisible(true)]
    public interface IEAPCAPPDrawingIteratorEntity : IEAPDrawingIteratorEntity { }

    /// <summary>3D图纸的大版本</summary>
    [ComVisible(true)]
    public interface IEAP3DDrawingRevisionEntity : IEAPDrawingRevisionEntity { }

    /// <summary>工艺文件的大版本</summary>
    [ComVisible(true)]
    public interface IEAPCAPPDrawingRevisionEntity : IEAPDrawingRevisionEntity { }

    /// <summary>3D文件夹</summary>
    [ComVisible(true)]
    public interface IEAP3DFolderEntity : IEAPFolderEntity { }

    /// <summary>产品文件夹</summary>
    [ComVisible(true)]
    public interface IEAPFolderOfProductEntity : IEAPFolderEntity { }
}
