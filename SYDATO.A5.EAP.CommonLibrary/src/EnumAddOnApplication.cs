/*
 * Numbers the integrated applications from 1 to 12 with no zero member, so a default-initialized
 * value matches no listed application.
 */
namespace SYDATO.A5.EAP.CommonLibrary
{
	/// <summary>
	/// 集成的应用程序
	/// </summary>
	public enum EnumAddOnApplication
	{
		CAXADRAFT = 1,
		CAXADRAFTMECHANICAL = 2,
		CAXADRAFTMECHANICAL_EDU = 3,
		CAXADRAFTPROCESS = 4,
		CAXADRAFTPROCESSEDU = 5,
		CAXAIRONCAD = 6,
		CAXAIRONCADEDU = 7,
		IRONCAD = 8,
		CAXADRAFTMECHANICALCXIC = 9,
		CAXADRAFTMECHANICALCXICEDU = 10,
		CAXADRAFTMECHANICALCXICINT = 11,
		CAXADRAFTMECHANICALCXICINTEDU = 12
	}
}
