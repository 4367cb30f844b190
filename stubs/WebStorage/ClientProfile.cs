// Stand-in for the cloud service's client library: the account and the hosts of one sign-in.
namespace WebStorage.OmniStore
{
    public class ClientProfile
    {
        public string sid;
        public string progkey;
        public string version;
        public bool isPrivate;
        public string asusid;
        public string password;
        public string lastToken;
        public string servicegateway;
        public string token;
        public string inforelay;
        public string webrelay;
        public string cookie;
    }
}
