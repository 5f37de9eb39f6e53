namespace Alvorio.ZTB.WebControls.EpDocShowCtl
{
    /// <summary>
    /// 签章组件，按签名类型由 SignControl 加载
    /// </summary>
    public class BJCA : IPdf
    {
    }

    public class BJCA_GET : IPdf
    {
    }

    public class BJCA_HB : IPdf
    {
    }
}
