using System;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;
using StandIn;
using Xunit;
using 스마트스토어_리뷰추출기.Helper;
using 스마트스토어_리뷰추출기.Models;

namespace 스마트스토어_리뷰추출기.Tests
{
    /// <summary>
    /// Starts the server stand-in on 127.0.0.1 and points ApiHelper at it.
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port; after Start, Urls holds the bound address.
        /// </summary>
        private readonly WebApplication server = StandInServer.Build(new[] { "--urls", "http://127.0.0.1:0" });

        public ServerFixture()
        {
            server.Start();
            ApiHelper.Method = "http://";
            ApiHelper.Host = new Uri(server.Urls.First()).Authority;
        }

        public void Dispose()
        {
            server.StopAsync().Wait();
        }
    }

    public class ServerTests : IClassFixture<ServerFixture>
    {
        [Fact]
        public void TheCurrentVersionNeedsNoUpdateAndAnotherDoes()
        {
            // UpdatePath is static, so it is emptied first to show that CheckUpdate fills it.
            ApiHelper.UpdatePath = "";
            // True means no update: Ver.1.0.2 matches the server's version, and the update file
            // path is still stored.
            Assert.True(ApiHelper.CheckUpdate("Ver.1.0.2"));
            Assert.Equal("/update/ReviewExtractor_1.0.2.zip", ApiHelper.UpdatePath);
            Assert.False(ApiHelper.CheckUpdate("Ver.1.0.1"));
        }

        [Fact]
        public void NoticesAreTheFiveNewestWithOneLineTitlesAndPlainDates()
        {
            var notices = (ObservableCollection<BoardItemData>)ApiHelper.GetBoardItemDataList().resultData;

            // The five newest notices by b_regdate, newest first, so the oldest is dropped.
            Assert.Equal(new[] { "6", "5", "4", "3", "2" }, notices.Select(n => n.b_idx));
            Assert.Equal("정기 점검 안내 (6월 15일)", notices[4].b_title);
            Assert.Equal("2026-06-10", notices[4].b_regdate);
        }

        [Fact]
        public void TheQrAddressIsOnTheServer()
        {
            var bank = (BankInformation)ApiHelper.GetBankInfo().resultData;

            // The returned qr is expected as a full address on the running server.
            Assert.Equal(ApiHelper.Method + ApiHelper.Host + "/qr.png", bank.qr);
        }
    }
}
