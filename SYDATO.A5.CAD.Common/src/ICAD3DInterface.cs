using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SYDATO.A5.CAD.Common
{
    /// <summary>
    /// CAD3DInterface的专有接口
    /// </summary>
    [Guid("40229680-6463-4565-A009-FD90BA793CB6")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface ICAD3DInterface : ICADInterface
    {
        /// <summary>
        /// 返回当前操作的ICADFile指针。
        /// 3D里的ICADFile指针既可强制转换为ICAD3DPartFile，也可强制转换为ICAD3DDrawingFile
        /// </summary>
        ICAD3DFile CurrentFile { get; }

        /// <summary>
        /// 创建新Part文件或Drawing文件
        /// </summary>
        /// <param name="ParentName">在树列表中创建文件时Parent的名称</param>
        /// <param name="TemplateFileName">创建Part或Drawing文件时打开的模板文件</param>
        /// <returns>打开的Part文件或Drawing文件, 根据TemplateFileName扩展名判断是新建Part文件或Drawing文件</returns>
        ICAD3DFile NewFile(string ParentName, string TemplateFileName);

        /// <summary>
        /// 打开已有3D的Part文件或Drawing文件(在树列表中)
        /// </summary>
        /// <returns>返回已打开的３Ｄ文档</returns>
        ICAD3DFile GetFileByName(string filepath);

        /// <summary>
        /// 读取后台缓存属性的类型 是解析属性还是读取缓存的属性值
        /// /必须设置为false, 否则查询零部件数量性能极低.
        /// </summary>
        bool ReadResolvedPropValue { get; set; }
        /// <summary>
        /// 获得指定文件的依赖零件或装配
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <returns>依赖零件或装配集合</returns>
        List<string> GetRelatedFile(string filePath);
    }
}
