using System;

namespace CaldaVan.CommonUtil
{
    /// <summary>
    /// Exception Event Args
    /// </summary>
    public class ErrorArgs : EventArgs
    {
    }
}
