namespace DetectionTool2.Comm
{
    /// <summary>
    /// Kind of run that DetectionContext.runMode holds.
    /// </summary>
    public enum RunMode
    {
    }
}
