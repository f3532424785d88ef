namespace SYDATO.A5.Integration.CAD2D
{
    /// <summary>
    /// 保存方式：保存为图纸，或保存为次级图纸
    /// </summary>
    public enum SaveTypeEnum
    {
        Save,
        SaveAsChild
    }
}
