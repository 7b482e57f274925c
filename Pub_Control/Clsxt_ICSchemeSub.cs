/*
 * Holds one key/value detail row of a scheme, identified by HInterID and HEntryID.
 */
namespace Pub_Control
{
    public class Clsxt_ICSchemeSub
    {
        public long HInterID;
        public long HEntryID;
        public string HKey;
        public string HValue;
    }
}
