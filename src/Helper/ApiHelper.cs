/*
 * Wraps the program's server calls: the version check, the sign-up helpers (ID and e-mail
 * duplicate checks, sending a phone code, finding an ID or password, registration), login, and
 * fetching notices and bank details. Every call builds a string dictionary of form fields that
 * always includes a dbControl action name. It posts that dictionary through WebController.POST to
 * Method + Host plus a path and parses the reply as JSON. Apart from CheckUpdate, each call then
 * branches on the reply's "result" being "Y". Outcomes come back as a RepData with resultData,
 * IsExcept and Abort flags, as a bool, or as null. The only state kept between calls is
 * UpdatePath, which CheckUpdate fills.
 */
#region USING

using HtmlAgilityPack;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Web;
using System.Windows;
using System.Windows.Forms;
using System.Xml.Serialization;
using 스마트스토어_리뷰추출기.Models;
using 스마트스토어_리뷰추출기.Utils;

#endregion USING

namespace 스마트스토어_리뷰추출기.Helper
{
    /// <summary>
    /// API헬퍼
    /// </summary>
    public class ApiHelper
    {
        #region ╋━━━━━━━MEMBER여부━━━━━━━╋
        #region ●시스템변수

        /// <summary>
        /// 통신 프로토콜
        /// </summary>
        public static string Method = "https://";

        /// <summary>
        /// 서버 호스트
        /// </summary>
        public static string Host = "api.reviewtool.example";

        /// <summary>
        /// 컨트롤러 경로
        /// </summary>
        public static readonly string ControllerPath = "/lib/control.siso/";

        /// <summary>
        /// 클래스명
        /// </summary>
        public static string ClassName = "NStoreReview";
        #endregion


        /// <summary>
        /// Update file location taken from the reply's "updateFile" field by CheckUpdate; it stays
        /// empty until a reply has been parsed.
        /// </summary>
        public static string UpdatePath = "";

        #region ● 시스템 체크


        /// <summary>
        /// Returns true only when the server's "ver_lite" equals Ver with "Ver." removed; for
        /// example, Ver "Ver.1.2.3" is compared as "1.2.3". An empty reply, unparsable JSON or a
        /// missing field all give false.
        /// </summary>
        public static bool CheckUpdate(string Ver)
        {
            // Both "_PCODE" and "CLASS" carry ClassName, and "siteUrl" carries the bare Host
            // without the protocol.
            Dictionary<string, string> request = new Dictionary<string, string>();
            request.Add("dbControl", "getStartNewCheck");
            request.Add("_PCODE", ApiHelper.ClassName);
            request.Add("siteUrl", ApiHelper.Host);
            request.Add("CONNECTCODE", "PC");
            request.Add("CLASS", ApiHelper.ClassName);

            // The POST sits outside the try block, so anything it throws reaches the caller
            // instead of being turned into false.
            string response = WebController.POST(request,  ApiHelper.Method + ApiHelper.Host + ControllerPath);

            try
            {
                // An empty or null reply skips parsing and falls through to the final return
                // false.
                if (!string.IsNullOrEmpty(response))
                {
                    JObject JOBJ_RET = JObject.Parse(response);
                    // A missing "ver_lite" or "updateFile" key yields a null token, and calling
                    // ToString on it throws; the catch below turns that into false.
                    var version = JOBJ_RET["ver_lite"].ToString();
                    // UpdatePath is written before the comparison, so it holds the server's file
                    // path whether or not the versions match.
                    UpdatePath = JOBJ_RET["updateFile"].ToString();
                    return version == Ver.Replace("Ver.", string.Empty);
                }
            }
            catch
            {
                return false;
            }
            return false;
         }
        #endregion 

        #region ● 회원가입

        /// <summary>
        /// 아이디 중복검사
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public static RepData CheckedID(string UserID)
        {
            // resultData starts false and becomes true only when the server answers "Y". IsExcept
            // marks an empty reply, a refusal or an exception, and Abort marks a
            // ThreadAbortException, so callers must check the flags as well as resultData.
            RepData JReq = new RepData() { resultData = false };

            try
            {
                Dictionary<string, string> request = new Dictionary<string, string>();
                request.Add("dbControl", "duplicationMemberIDCK");
                // The ID is URL-encoded before it goes into the form. Unlike most calls here, this
                // one posts to "/lib/db.confirm.siso/" rather than ControllerPath.
                request.Add("m_id", HttpUtility.UrlEncode(UserID));
                request.Add("CLASS", ClassName);
                string response = WebController.POST(request, Method + Host + "/lib/db.confirm.siso/");
                if (string.IsNullOrEmpty(response)) { JReq.IsExcept = true; return JReq; }

                JObject JOBJ_RET = JObject.Parse(response);

                // Both outcomes show the server's "message". Dispatcher.Invoke runs the box on the
                // main window's UI thread and waits for it, so this method can run on a worker
                // thread.
                if (JOBJ_RET["result"].ToString().Equals("Y"))
                {
                    Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
                    {Module_Main.ShowMessageBox(string.Empty, JOBJ_RET["message"].ToString());}));
                    JReq.resultData = true;
                    return JReq;
                }
                else
                {
                    Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
                    {Module_Main.ShowMessageBox(string.Empty, JOBJ_RET["message"].ToString());}));
                    // A refused ID is reported through IsExcept, the same flag used for network
                    // and parsing failures, while resultData stays false.
                    JReq.IsExcept = true;
                    return JReq;
                }
            }
            catch (System.Threading.ThreadAbortException) { JReq.Abort = true; return JReq; }
            catch (System.Exception) { JReq.IsExcept = true; return JReq; }
        }

        /// <summary>
        /// 이메일 중복검사
        /// </summary>
        /// <param name="UserEmail"></param>
        /// <returns></returns>
        public static RepData CheckedEmail(string UserEmail)
        {
            RepData JReq = new RepData() { resultData = false };

            try
            {
                Dictionary<string, string> request = new Dictionary<string, string>();
                request.Add("dbControl", "memberEMAILConfirm");
                // Same flow as CheckedID against the same "/lib/db.confirm.siso/" path, with the
                // e-mail address sent URL-encoded as "m_email".
                request.Add("m_email", HttpUtility.UrlEncode(UserEmail));
                request.Add("CLASS", ClassName);
                string response = WebController.POST(request, Method + Host + "/lib/db.confirm.siso/");
                if (string.IsNullOrEmpty(response)) { JReq.IsExcept = true; return JReq; }

                JObject JOBJ_RET = JObject.Parse(response);

                if (JOBJ_RET["result"].ToString().Equals("Y"))
                {
                    Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
                    {
                        Module_Main.ShowMessageBox(string.Empty, JOBJ_RET["message"].ToString());
                    }));

                    JReq.resultData = true;
                    return JReq;
                }
                else
                {
                    Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
                    {
                        Module_Main.ShowMessageBox(string.Empty, JOBJ_RET["message"].ToString());
                    }));
                    JReq.IsExcept = true;
                    return JReq;
                }
            }
            catch (System.Threading.ThreadAbortException) { JReq.Abort = true; return JReq; }
            catch (System.Exception) { JReq.IsExcept = true; return JReq; }
        }

        /// <summary>
        /// 핸드폰 인증번호 발송
        /// </summary>
        /// <param name="Num"></param>
        /// <returns></returns>
        public static string CertPhone(string Num)
        {
            // Returns the reply's "NUM" field when the server answers "Y", and null in every other
            // case. The flags set on JReq stay inside this method, so null is the caller's only
            // sign of failure.
            RepData JReq = new RepData() { resultData = false };

            try
            {
                Dictionary<string, string> request = new Dictionary<string, string>();
                request.Add("dbControl", "setCustomerMemberOTPPC");
                // The phone number is sent URL-encoded under "FROMTEL".
                request.Add("FROMTEL", HttpUtility.UrlEncode(Num));
                request.Add("CLASS", ClassName);
                string response = WebController.POST(request,  Method + Host + ControllerPath);

                if (string.IsNullOrEmpty(response)) { JReq.IsExcept = true; return null; }

                JObject JOBJ_RET = JObject.Parse(response);

                if (JOBJ_RET["result"].ToString().Equals("Y"))
                {
                    Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
                    {
                        Module_Main.ShowMessageBox(string.Empty, JOBJ_RET["message"].ToString());
                    }));

                    JReq.resultData = true;
                    // The message has already been shown before "NUM" is read; if "NUM" is
                    // missing, ToString throws and the method returns null despite the success
                    // message.
                    return JOBJ_RET["NUM"].ToString();
                }
                else
                {
                    Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
                    {
                        Module_Main.ShowMessageBox(string.Empty, JOBJ_RET["message"].ToString());
                    }));
                    JReq.IsExcept = true;

                    return null;
                }
            }
            catch (System.Threading.ThreadAbortException) { JReq.Abort = true; return null; }
            catch (System.Exception) { JReq.IsExcept = true; return null; }
        }

        /// <summary>
        /// 아이디찾기
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="userEmail"></param>
        /// <returns></returns>
        public static bool FindID(string userName, string userEmail)
        {
            // Returns true after showing the found ID and false otherwise. Failures include an
            // empty reply, a refusal (which shows the server's message) and any exception.
            RepData JReq = new RepData() { resultData = false };

            try
            {
                Dictionary<string, string> request = new Dictionary<string, string>();
                request.Add("dbControl", "getMemberIDFind");
                request.Add("m_hp", HttpUtility.UrlEncode(userEmail));
                request.Add("m_name", HttpUtility.UrlEncode(userName));
                request.Add("CLASS", ClassName);
                string response = WebController.POST(request, Method + Host + ControllerPath);

                if (string.IsNullOrEmpty(response)) { JReq.IsExcept = true; return false; }

                JObject JOBJ_RET = JObject.Parse(response);

                if (JOBJ_RET["result"].ToString().Equals("Y"))
                {
                    Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
                    {
                        // This message is built locally from "userid" rather than taken from the
                        // server's "message"; for example, userid "abc" displays "고객님의 아이디는  abc
                        // 입니다.".
                        Module_Main.ShowMessageBox(string.Empty, "고객님의 아이디는  " + JOBJ_RET["userid"].ToString() +" 입니다.");
                    }));

                    JReq.resultData = true;
                    return true;
                }
                else
                {
                    Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
                    {
                        Module_Main.ShowMessageBox(string.Empty, JOBJ_RET["message"].ToString());
                    }));
                    JReq.IsExcept = true;

                    return false;
                }
            }
            catch (System.Threading.ThreadAbortException) { JReq.Abort = true; return false; }
            catch (System.Exception) { JReq.IsExcept = true; return false; }
        }

        /// <summary>
        /// 비밀번호 찾기
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="userEmail"></param>
        /// <param name="userHP"></param>
        /// <returns></returns>
        public static bool FindPW(string userName, string userEmail, string userHP)
        {
            // Sends name, e-mail and phone, all URL-encoded, and returns true only on "Y". Both
            // outcomes show the server's "message", and every failure, including exceptions, comes
            // back simply as false.
            RepData JReq = new RepData() { resultData = false };

            try
            {
                Dictionary<string, string> request = new Dictionary<string, string>();
                request.Add("dbControl", "getFindMemberPW");
                request.Add("m_hp", HttpUtility.UrlEncode(userHP));
                request.Add("m_name", HttpUtility.UrlEncode(userName));
                request.Add("m_email", HttpUtility.UrlEncode(userEmail));
                request.Add("CLASS", ClassName);
                string response = WebController.POST(request, Method + Host + ControllerPath);

                if (string.IsNullOrEmpty(response)) { JReq.IsExcept = true; return false; }

                JObject JOBJ_RET = JObject.Parse(response);

                if (JOBJ_RET["result"].ToString().Equals("Y"))
                {
                    Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
                    {
                        Module_Main.ShowMessageBox(string.Empty, JOBJ_RET["message"].ToString());
                    }));

                    JReq.resultData = true;
                    return true;
                }
                else
                {
                    Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
                    {
                        Module_Main.ShowMessageBox(string.Empty, JOBJ_RET["message"].ToString());
                    }));
                    JReq.IsExcept = true;

                    return false;
                }
            }
            catch (System.Threading.ThreadAbortException) { JReq.Abort = true; return false; }
            catch (System.Exception) { JReq.IsExcept = true; return false; }
        }

        /// <summary>
        /// 회원가입확정
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="PW"></param>
        /// <param name="Name"></param>
        /// <param name="PhoneNum"></param>
        /// <param name="Email"></param>
        /// <returns></returns>
        public static bool ConfirmJoin(string ID, string PW, string CHKPWD, string Name, string PhoneNum, string Email)
        {
            // Registers the account and returns true only when the server answers "Y". The phone
            // number is split before sending, and the form also carries fixed partner fields and
            // the value of Module_Main.hdd().
            RepData JReq = new RepData() { resultData = false };

            try
            {
                var Num1 = string.Empty;
                var Num2 = string.Empty;
                var Num3 = string.Empty;

                // PhoneNum is split only when it has 10 or 11 characters: "01012345678" gives Num1
                // "010" and Num2 "12345678", and "0212345678" gives "021" and "2345678". Any other
                // length leaves both empty, and a null PhoneNum throws, so the method returns
                // false.
                if (PhoneNum.Length == 11)
                {
                    Num1 = PhoneNum.Substring(0, 3);
                    Num2 = PhoneNum.Substring(3, 8);
                }

                if (PhoneNum.Length == 10)
                {
                    Num1 = PhoneNum.Substring(0, 3);
                    Num2 = PhoneNum.Substring(3, 7);
                }



                Dictionary<string, string> request = new Dictionary<string, string>();
                request.Add("dbControl", "setMemberUserRegi");
                request.Add("m_id", HttpUtility.UrlEncode(ID));
                // PW and CHKPWD are both sent as given; this method does not compare them itself.
                request.Add("m_pass", HttpUtility.UrlEncode(PW));
                request.Add("m_pass_confirm", HttpUtility.UrlEncode(CHKPWD));
                request.Add("m_name", HttpUtility.UrlEncode(Name));
                request.Add("m_hp1", HttpUtility.UrlEncode(Num1));
                request.Add("m_hp2", HttpUtility.UrlEncode(Num2));
                 request.Add("m_email", HttpUtility.UrlEncode(Email));
                // These three fixed values go out unchanged on every registration; m_lite_is is
                // "Y" here but "N" in both login calls.
                request.Add("partnerIDX", "2");
                request.Add("partnerID", "telritra");
                request.Add("m_lite_is", "Y");
                request.Add("m_hardware_no", Module_Main.hdd());
                request.Add("CONNECTCODE", "PC");
                request.Add("CLASS", ClassName);
                string response = WebController.POST(request, Method + Host + ControllerPath);


                if (string.IsNullOrEmpty(response)) { JReq.IsExcept = true; return false; }

                JObject JOBJ_RET = JObject.Parse(response);

                if (JOBJ_RET["result"].ToString().Equals("Y"))
                {
                    Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
                    {Module_Main.ShowMessageBox(string.Empty, JOBJ_RET["message"].ToString());}));
                    JReq.resultData = true; return true;
                }
                else
                {
                    Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
                    {Module_Main.ShowMessageBox(string.Empty, JOBJ_RET["message"].ToString());}));
                    JReq.IsExcept = true; return false;
                }
            }
            catch (System.Threading.ThreadAbortException) { JReq.Abort = true; return false; }
            catch (System.Exception) { JReq.IsExcept = true; return false; }
        }
        #endregion

        #region ● 회원정보

        /// <summary>
        /// True on "Y" without showing anything; false otherwise, showing the server's message only
        /// on an actual refusal. It posts "setMemberPCUserLoginCk", whereas LoginCHK posts
        /// "setMemberUserLoginCk" with the same fields.
        /// </summary>
        public static bool UserLogin(string userId, string userPwd)
        {
            RepData JReq = new RepData() { resultData = false };

            try
            {
                Dictionary<string, string> request = new Dictionary<string, string>();
                request.Add("m_id", HttpUtility.UrlEncode(userId));
                request.Add("m_pass", HttpUtility.UrlEncode(userPwd));
                request.Add("dbControl", "setMemberPCUserLoginCk");
                request.Add("HARDWARE_NO", Module_Main.hdd()); 
                request.Add("m_lite_is", "N"); 
                request.Add("CONNECTCODE", "PC");

                request.Add("CLASS", ClassName);
                string response = WebController.POST(request,  Method + Host + ControllerPath);


                if (string.IsNullOrEmpty(response)) { JReq.IsExcept = true; return false; }

                JObject JOBJ_RET = JObject.Parse(response);

                if (JOBJ_RET["result"].ToString().Equals("Y"))
                {
                    JReq.resultData = true;
                    return true;
                }
                else
                {
                    Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
                    {Module_Main.ShowMessageBox(string.Empty, JOBJ_RET["message"].ToString());}));
                    JReq.IsExcept = true;
                    return false;
                }
            }
            catch (System.Threading.ThreadAbortException) { JReq.Abort = true; return false; }
            catch (System.Exception) { JReq.IsExcept = true; return false; }
        }

        /// <summary>
        /// On "Y", returns a RepData whose resultData is a MyInfo built from five reply fields. An
        /// empty reply, a refusal or an exception returns null, so the flags set on JReq never
        /// reach the caller and a null check is required.
        /// </summary>
        public static RepData LoginCHK(string userId, string userPwd)
        {
            RepData JReq = new RepData() { resultData = new MyInfo() };

            try
            {
                Dictionary<string, string> request = new Dictionary<string, string>();
                request.Add("m_id", HttpUtility.UrlEncode(userId));
                request.Add("m_pass", HttpUtility.UrlEncode(userPwd));
                request.Add("dbControl", "setMemberUserLoginCk");
                request.Add("HARDWARE_NO", Module_Main.hdd());            
                request.Add("m_lite_is", "N");
                request.Add("CLASS", ClassName);
                request.Add("CONNECTCODE", "PC");
                string response = WebController.POST(request,  Method + Host + ControllerPath);

                if (string.IsNullOrEmpty(response)) { JReq.IsExcept = true; return null; }

                JObject JOBJ_RET = JObject.Parse(response);

                if (JOBJ_RET["result"].ToString().Equals("Y"))
                {
                    // All five fields must be present in the reply; a missing one throws inside
                    // this initializer and the method returns null.
                    var myp = new MyInfo()
                    {
                        expire_datetime = JOBJ_RET["expire_datetime"].ToString(),
                        start_datetime = JOBJ_RET["start_datetime"].ToString(),
                        MEMCODE = JOBJ_RET["MEMCODE"].ToString(),
                        UNIQCODE = JOBJ_RET["UNIQCODE"].ToString(),
                        period = JOBJ_RET["period"].ToString(),

                    };

                    JReq.resultData = myp;
                    return JReq;
                }
                else
                {
                    Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
                    {Module_Main.ShowMessageBox(string.Empty, JOBJ_RET["message"].ToString());}));

                    JReq.IsExcept = true;
                    return null;
                }
            }
            catch (System.Threading.ThreadAbortException) { JReq.Abort = true; return null; }
            catch (System.Exception) { JReq.IsExcept = true; return null; }
        }
        #endregion

        #region ● 보드

 
        /// <summary>
        /// 공지사항
        /// </summary>
        /// <returns></returns>
        public static RepData GetBoardItemDataList()
        {
            // resultData is always this ObservableCollection<BoardItemData>, empty or partly
            // filled on failure, so callers can bind to it in every case. Unlike the account
            // calls, the request sends no CLASS field.
            RepData returnData = new RepData() { resultData = new ObservableCollection<BoardItemData>() };

            try
            {
                Dictionary<string, string> request = new Dictionary<string, string>();
                request.Add("dbControl", "getNotice5");
             

                // There is no empty check before parsing; a null or empty response makes
                // JObject.Parse throw. The outer catch then logs the error through
                // Module_Main.SaveExceptionMessage and sets IsExcept.
                string response = WebController.POST(request,   Method + Host + ControllerPath);
                JObject datum = JObject.Parse(response);

                // When "result" is not "Y", the empty collection is returned with no flag set.
                if (datum["result"].ToString().Equals("Y"))
                {
                    foreach (JToken obj in datum["data"])
                    {
                        // A bad item stops the loop instead of being skipped: items already added
                        // stay in the collection, the exception text goes to Msg and IsExcept is
                        // set.
                        try
                        {
                            // Line breaks in titles become spaces, and "b_regdate" is parsed and
                            // reformatted as yyyy-MM-dd, dropping any time part. A date that fails
                            // to parse ends the loop through the catch below.
                            var noticeData = new BoardItemData()
                            {
                                b_idx = obj["b_idx"].ToString(),
                                b_title = obj["b_title"].ToString().Replace("\n", " "),
                                b_regdate = DateTime.Parse(obj["b_regdate"].ToString()).ToString("yyyy-MM-dd"),
                                b_hits = obj["b_hits"].ToString(),
                                href = obj["href"].ToString(),
                            };
                            (returnData.resultData as ObservableCollection<BoardItemData>).Add(noticeData);
                        }
                        catch (System.Threading.ThreadAbortException) { returnData.Abort = true; return returnData; }
                        catch (System.Exception ex)
                        { returnData.Msg = ex.ToString(); returnData.IsExcept = true; return returnData; }
                    }
                }

                return returnData;
            }
            catch (System.Threading.ThreadAbortException) { returnData.Abort = true; return returnData; }
            catch (System.Exception ex)
            { Module_Main.SaveExceptionMessage(ex.ToString()); returnData.IsExcept = true; return returnData; }
        }
        #endregion

        /// <summary>
        /// 송금에서 사용할 입금 계좌 정보와 QR입금코드 URL입니다.
        /// </summary>
        /// <returns></returns>
        public static RepData GetBankInfo()
        {
            // resultData starts as an empty BankInformation. It is replaced by a filled one only
            // when the server answers "Y" and all four fields under "data" are present.
            RepData returnData = new RepData() { resultData = new BankInformation() };

            try
            {
                Dictionary<string, string> request = new Dictionary<string, string>();
                request.Add("dbControl", "getBankInfo");


                string response = WebController.POST(request, Method + Host + ControllerPath);
                // As with the notice list, there is no empty check before parsing; a parse failure
                // reaches the outer catch, which sets IsExcept without logging anything.
                JObject datum = JObject.Parse(response);


                if (datum["result"].ToString().Equals("Y"))
                {
                    try
                    {
                        var noticeData = new BankInformation()
                        {
                            account_holder =  datum["data"]["account_holder"].ToString(),
                            account_number = datum["data"]["account_number"].ToString(),
                            bank_name = datum["data"]["bank_name"].ToString(),
                            qr = Method + Host + datum["data"]["qr"].ToString(),
                        };

                        returnData.resultData = noticeData;

                    }

                    catch (System.Exception ex)
                    { returnData.Msg = ex.ToString(); returnData.IsExcept = true; return returnData; }
                }

                return returnData;
            }
            catch (System.Threading.ThreadAbortException) { returnData.Abort = true; return returnData; }
            catch (System.Exception)
            { returnData.IsExcept = true; return returnData; }
        }

        #endregion
    }


    class ColumnHeaderHelper
    {
    }
}
