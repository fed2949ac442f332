// Stand-in for the product's own server, which cannot be had. It answers the calls ApiHelper makes
// on /lib/control.siso/ and /lib/db.confirm.siso/ (the form field dbControl names the call; the
// answers are JSON), keeps members in memory and reads the current version, the bank information
// and the notices from data.json beside it. Signing in is the product's licence check (hardware
// number, paid period), so it always refuses. The sign-up code it "sends" is written to its console.
// Start: dotnet run --project stubs/Server -- --urls http://127.0.0.1:5080
using System.Text.Json.Nodes;

namespace StandIn
{
    public static class StandInServer
    {
        private record Member(string Id, string Pass, string Name, string Hp, string Email);

        public static void Main(string[] args)
        {
            Build(args).Run();
        }

        public static WebApplication Build(string[] args)
        {
            var app = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory }).Build();
            var data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));
            var members = new List<Member>();

            app.MapGet(data["bank"]["qr"].GetValue<string>(), () => Results.File(Path.Combine(AppContext.BaseDirectory, "qr.png"), "image/png"));
            foreach (var path in new[] { "/lib/control.siso/", "/lib/db.confirm.siso/" })
            {
                app.MapPost(path, async (HttpRequest request) =>
                {
                    var form = await request.ReadFormAsync();
                    lock (members)
                        return Results.Json(Answer(form, data, members));
                });
            }
            return app;
        }

        private static JsonObject Answer(IFormCollection form, JsonNode data, List<Member> members)
        {
            string Field(string key) => form[key].ToString();

            switch (Field("dbControl"))
            {
                case "getStartNewCheck":
                    return new JsonObject { ["result"] = "Y", ["ver_lite"] = data["ver_lite"].DeepClone(), ["updateFile"] = data["updateFile"].DeepClone() };
                case "duplicationMemberIDCK":
                    return Reply(members.All(m => m.Id != Field("m_id")), "사용 가능한 아이디입니다.", "이미 사용 중인 아이디입니다.");
                case "memberEMAILConfirm":
                    return Reply(members.All(m => m.Email != Field("m_email")), "사용 가능한 이메일입니다.", "이미 사용 중인 이메일입니다.");
                case "setCustomerMemberOTPPC":
                    if (Field("FROMTEL") == string.Empty) return Reply(false, null, "휴대폰 번호를 입력해주세요.");
                    var code = Random.Shared.Next(0, 1000000).ToString("D6");
                    Console.WriteLine("인증번호 " + code + " -> " + Field("FROMTEL"));
                    var sent = Reply(true, "인증번호를 발송했습니다.", null);
                    sent["NUM"] = code;
                    return sent;
                case "setMemberUserRegi":
                    if (new[] { "m_id", "m_pass", "m_pass_confirm", "m_name", "m_hp1", "m_hp2", "m_email" }.Any(key => Field(key) == string.Empty))
                        return Reply(false, null, "입력하지 않은 항목이 있습니다.");
                    if (members.Any(m => m.Id == Field("m_id") || m.Email == Field("m_email")))
                        return Reply(false, null, "이미 사용 중인 아이디 또는 이메일입니다.");
                    if (Field("m_pass") != Field("m_pass_confirm"))
                        return Reply(false, null, "비밀번호가 일치하지 않습니다.");
                    members.Add(new Member(Field("m_id"), Field("m_pass"), Field("m_name"), Field("m_hp1") + Field("m_hp2"), Field("m_email")));
                    return Reply(true, "회원가입이 완료되었습니다.", null);
                case "getMemberIDFind":
                    var found = members.FirstOrDefault(m => m.Name == Field("m_name") && m.Hp == Field("m_hp"));
                    if (found == null) return Reply(false, null, "일치하는 회원정보가 없습니다.");
                    var answer = Reply(true, null, null);
                    answer["userid"] = found.Id;
                    return answer;
                case "getFindMemberPW":
                    return Reply(members.Count(m => m.Name == Field("m_name") && m.Email == Field("m_email") && m.Hp == Field("m_hp")) == 1,
                        "가입하신 이메일로 비밀번호 안내를 보냈습니다.", "일치하는 회원정보가 없습니다.");
                case "setMemberPCUserLoginCk":
                case "setMemberUserLoginCk":
                    return Reply(false, null, "사용 기간이 없습니다. 결제 후 이용해주세요.");
                case "getNotice5":
                    var newest = data["notices"].AsArray().OrderByDescending(n => n["b_regdate"].GetValue<string>()).Take(5).Select(n => n.DeepClone());
                    return new JsonObject { ["result"] = "Y", ["data"] = new JsonArray(newest.ToArray()) };
                case "getBankInfo":
                    return new JsonObject { ["result"] = "Y", ["data"] = data["bank"].DeepClone() };
                default:
                    return Reply(false, null, "알 수 없는 요청입니다.");
            }
        }

        private static JsonObject Reply(bool ok, string yes, string no)
        {
            return new JsonObject { ["result"] = ok ? "Y" : "N", ["message"] = ok ? yes : no };
        }
    }
}
