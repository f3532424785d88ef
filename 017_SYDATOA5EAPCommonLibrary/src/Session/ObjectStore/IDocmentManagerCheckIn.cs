using SYDATO.A5.EAP.CommonLibrary.MetaInfo;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    /// <summary>
    /// Smaller check-in contract: a new file and a next iteration, each returning a numeric ID.
    /// </summary>
    public interface IDocmentManagerCheckIn
    {
        /// <summary>
        /// 新建新文件。
        /// </summary>
        /// <param name="filePath">新文件路径。</param>
        /// <returns>新建文件的Revision对象的ID编号。</returns>
        uint PutNewFile( string filePath );

        /// <summary>
        /// 创建指定文件对象的下一个版本。
        /// </summary>
        /// <param name="docId">源文件对象的编号。</param>
        /// <returns>新生成对象的编号。</returns>
        uint CreateNextIteration(uint docId);
    }
}
