// Stand-in for the cloud ERP's WebAPI client (Kingdee.BOS.WebApi.Client.ApiClient). The real client posts to the
// ERP's web server, which is a whole ERP that can't be had here, and its client library isn't served by any package
// registry. This plain class keeps the same calls and talks to no network: it parses each call's data as JSON
// (Newtonsoft.Json), keeps the bill numbers saved and submitted per form id as the ERP would, answers from them, and
// records every Execute call so that a test can read what would have been sent.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Kingdee.BOS.WebApi.Client
{
    public class ApiClient
    {
        /// <summary>
        /// Every Execute call received, in order: { service, form id, data }. Tests may read and clear it.
        /// </summary>
        public static List<string[]> Calls = new List<string[]>();

        // bill numbers saved and submitted, under "form id|number"
        private static HashSet<string> Saved = new HashSet<string>(), Submitted = new HashSet<string>();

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
        /// parameters is { formId, data }. Answers a small JSON result, "IsSuccess":false with a message when not logged
        /// in, the form id or data is empty, the data is not JSON (the parser's message), or the service refuses it:
        /// Save needs Model.FBillNo and remembers it under the form id; Submit needs every one of Numbers saved under
        /// the form id, Audit every one submitted; no other service is known. Only T = string is supported.
        /// </summary>
        public T Execute<T>(string service, object[] parameters)
        {
            string sFormId = parameters != null && parameters.Length > 0 ? Convert.ToString(parameters[0]) : "";
            string sData = parameters != null && parameters.Length > 1 ? Convert.ToString(parameters[1]) : "";
            string sService = (service ?? "").Substring((service ?? "").LastIndexOf('.') + 1);
            string sError = "";
            lock (Calls)
            {
                Calls.Add(new string[] { service ?? "", sFormId ?? "", sData ?? "" });
                if (!bLogin)
                    sError = "未登录！";
                else if (string.IsNullOrEmpty(sFormId) || string.IsNullOrEmpty(sData))
                    sError = "表单或数据为空！";
                else
                {
                    try
                    {
                        JToken oData = JToken.Parse(sData);
                        if (sService == "Save")
                        {
                            string sBillNo = Convert.ToString(oData.SelectToken("Model.FBillNo"));
                            if (sBillNo == "")
                                sError = "单据编号为空！";
                            else
                                Saved.Add(sFormId + "|" + sBillNo);
                        }
                        else if (sService == "Submit" || sService == "Audit")
                        {
                            HashSet<string> oNeed = sService == "Submit" ? Saved : Submitted;
                            JToken oNumbers = oData.SelectToken("Numbers");
                            if (oNumbers == null || !oNumbers.HasValues)
                                sError = "没有单据编号！";
                            foreach (JToken oNumber in oNumbers ?? new JArray())
                                if (!oNeed.Contains(sFormId + "|" + oNumber))
                                    sError += "单据 " + oNumber + (sService == "Submit" ? " 未保存！" : " 未提交！");
                            if (sError == "" && sService == "Submit")
                                foreach (JToken oNumber in oNumbers)
                                    Submitted.Add(sFormId + "|" + oNumber);
                        }
                        else
                            sError = "不支持的服务：" + sService;
                    }
                    catch (JsonException ex)
                    {
                        sError = ex.Message;
                    }
                }
            }
            return (T)(object)("{\"Result\":{\"ResponseStatus\":{\"IsSuccess\":" + (sError == "" ? "true" : "false") + ",\"Errors\":[" +
                (sError == "" ? "" : new JObject(new JProperty("FieldName", JValue.CreateNull()), new JProperty("Message", sError), new JProperty("DIndex", 0)).ToString(Formatting.None)) + "]}}}");
        }
    }
}
