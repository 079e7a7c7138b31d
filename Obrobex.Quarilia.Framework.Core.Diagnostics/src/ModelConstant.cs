namespace Obrobex.Quarilia.Framework.Core.Diagnostics
{
    /// <summary>
    /// Configuration names of the heartbeat store that a tenant uses: item CurrentSource in section ApplicationType.
    /// </summary>
    public class ModelConstant
    {
        public const string CURRENTSOURCE = "CurrentSource";
        public const string APPLICATIONTYPE = "ApplicationType";
    }
}
