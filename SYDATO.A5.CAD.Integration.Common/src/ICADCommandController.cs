/*
 * Declares an internal interface with one read-only flag, so implementers supply only a getter.
 */
namespace SYDATO.A5.CAD.Integration.Common
{
    interface ICADCommandController
    {
        //运行时，是否调用内部测试函数
        bool EnableTest
        {
            get;
        }
    }
}
