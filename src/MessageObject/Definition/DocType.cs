namespace Alvorio.ZTB.WebControls.Definition
{
    /// <summary>
    /// 文档类型
    /// </summary>
    public enum DocType
    {
        BizlogicPdfbookmark
    }

    /// <summary>
    /// 电子签名类型
    /// </summary>
    public enum DocCtlType
    {
        BJCA,
        BJCA_GET,
        BJCA_HB
    }
}
