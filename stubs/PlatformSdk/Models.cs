// Stand-in for the platform SDK's API models (Privonex.shenmaapi.Model): the library items and
// relations the editor reads and writes, as plain properties.
using System.Collections.Generic;

namespace Privonex.shenmaapi.Model
{
    public class PhoneLibItem
    {
        public long phoneId { get; set; }
        public string phone { get; set; }
    }

    public class PhoneLibRelation
    {
        public long phoneId { get; set; }
        public int index { get; set; }
    }

    public class LogoLibItem
    {
        public long logoId { get; set; }
        public string logoName { get; set; }
        public string logoUrl { get; set; }
    }

    public class ImageLibRelation
    {
        public long libId { get; set; }
        public int libType { get; set; }
        public int indexInMaterial { get; set; }
    }

    public class AppLibRelation
    {
        public long appId { get; set; }
        public long appSourceId { get; set; }
        public long iosSourceId { get; set; }
        public int index { get; set; }
    }

    public class AndroidAppLibItem
    {
        public long appId { get; set; }
        public string appName { get; set; }
        public string appLogo { get; set; }
        public List<ChannelPackage> channelPackages { get; set; }
    }

    public class ChannelPackage
    {
        public long channelId { get; set; }
        public string channelName { get; set; }
        public string channelDownUrl { get; set; }
        public string channelDetail { get; set; }
    }

    public class IosAppLibItem
    {
        public long appId { get; set; }
        public string appName { get; set; }
        public string appLogo { get; set; }
        public string downloadUrl { get; set; }
    }

    public class IosAppRspInfo
    {
        public IosAppLibItem iosApp { get; set; }
    }
}
