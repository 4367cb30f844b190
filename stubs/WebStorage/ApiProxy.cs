// Stand-in for the cloud service's client library: each call posts one XML request over HTTPS
// and returns the XML reply, or null when no reply came.
using System;
using System.Configuration;
using System.Net;
using System.Text;
using System.Xml;

namespace WebStorage.OmniStore.CloudApi
{
    public static class ApiProxy
    {
        public static XmlDocument requestServiceGateway(ClientProfile profile)
        {
            return post(ConfigurationManager.AppSettings["ServicePortal"] + "/member/requestservicegateway/",
                "requestservicegateway", "userid", profile.asusid, "sid", profile.sid);
        }

        public static XmlDocument requestToken(ClientProfile profile)
        {
            return post(profile.servicegateway + "/member/acquiretoken/", "aaa",
                "userid", profile.asusid, "password", profile.password, "sid", profile.sid,
                "progkey", profile.progkey, "clientversion", profile.version);
        }

        public static XmlDocument requestTokenToken(ClientProfile profile)
        {
            return post(profile.servicegateway + "/member/acquiretoken/", "aaa",
                "userid", profile.asusid, "token", profile.lastToken, "sid", profile.sid,
                "progkey", profile.progkey, "clientversion", profile.version);
        }

        public static XmlDocument BrowseFolder(string folderId, string type, ClientProfile profile)
        {
            return post(profile.inforelay + "/folder/browse/", "browse",
                "token", profile.token, "userid", profile.asusid, "folderid", folderId, "type", type);
        }

        /// <summary>Sends the named values as child elements of one root element.</summary>
        private static XmlDocument post(string url, string rootName, params string[] nameValues)
        {
            XmlDocument request = new XmlDocument();
            XmlElement root = request.CreateElement(rootName);
            request.AppendChild(root);
            for (int i = 0; i < nameValues.Length; i += 2)
            {
                root.AppendChild(request.CreateElement(nameValues[i])).InnerText = nameValues[i + 1] ?? "";
            }
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    client.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
                    XmlDocument reply = new XmlDocument();
                    reply.LoadXml(client.UploadString(url, request.OuterXml));
                    return reply;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
