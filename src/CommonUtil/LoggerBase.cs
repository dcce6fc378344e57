namespace CaldaVan.CommonUtil
{
    /// <summary>
    /// The logging facility that a camera driver is created with
    /// </summary>
    public class LoggerBase
    {
    }
}
