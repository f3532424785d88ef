namespace SYDATO.A5.Integration.Common
{
    /// <summary>
    /// CAPP应用集成门户；桌面控件只以 is 判断集成类型
    /// </summary>
    public interface IIntegrationCAPPFacade : IIntegrationFacade
    {
    }
}
