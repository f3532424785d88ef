namespace SYDATO.A5.Integration.Common
{
    /// <summary>
    /// 3D应用集成门户；桌面控件只以 is 判断集成类型
    /// </summary>
    public interface IIntegration3DFacade : IIntegrationFacade
    {
    }
}
