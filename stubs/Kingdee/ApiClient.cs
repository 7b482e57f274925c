// Stand-in for the cloud ERP's WebAPI client (Kingdee.BOS.WebApi.Client.ApiClient). The real client posts to the
// ERP's web server, which is a whole ERP that can't be had here, and its client library isn't served by any package
// registry. This plain class keeps the same calls, talks to no network, and records every Execute call so that a
// test can read what would have been sent.
using System;
using System.Collections.Generic;

namespace Kingdee.BOS.WebApi.Client
{
    public class ApiClient
    {
        /// <summary>
        /// Every Execute call received, in order: { service, form id, data }. Tests may read and clear it.
        /// </summary>
        public static List<string[]> Calls = new List<string[]>();

        private string sUrl;
        private bool bLogin;

        public ApiClient(string url)
        {
            sUrl = url;
        }

        /// <summary>
        /// Succeeds only when the url, account, user and password are all non-empty.
        /// </summary>
        public bool Login(string account, string user, string password, int lcid)
        {
            bLogin = !string.IsNullOrEmpty(sUrl) && !string.IsNullOrEmpty(account) && !string.IsNullOrEmpty(user) && !string.IsNullOrEmpty(password);
            return bLogin;
        }

        /// <summary>
        /// parameters is { formId, data }. Answers a small JSON result: "IsSuccess":false with a message when not
        /// logged in or the form id or data is empty, "IsSuccess":true otherwise. Only T = string is supported.
        /// </summary>
        public T Execute<T>(string service, object[] parameters)
        {
            string sFormId = parameters != null && parameters.Length > 0 ? Convert.ToString(parameters[0]) : "";
            string sData = parameters != null && parameters.Length > 1 ? Convert.ToString(parameters[1]) : "";
            lock (Calls)
            {
                Calls.Add(new string[] { service ?? "", sFormId ?? "", sData ?? "" });
            }
            string sResult;
            if (!bLogin)
                sResult = Result(false, "未登录！");
            else if (string.IsNullOrEmpty(sFormId) || string.IsNullOrEmpty(sData))
                sResult = Result(false, "表单或数据为空！");
            else
                sResult = Result(true, "");
            return (T)(object)sResult;
        }

        private static string Result(bool bSuccess, string sMessage)
        {
            return "{\"Result\":{\"ResponseStatus\":{\"IsSuccess\":" + (bSuccess ? "true" : "false") + ",\"Errors\":[" +
                (bSuccess ? "" : "{\"FieldName\":null,\"Message\":\"" + sMessage + "\",\"DIndex\":0}") + "]}}}";
        }
    }
}
