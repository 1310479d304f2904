using System;
using Lorlarix.Api;
using Xunit;

namespace Lorlarix.Api.Tests
{
    public class PlatformJobsTests : IClassFixture<StubPlatform>
    {
        private readonly StubPlatform platform;

        public PlatformJobsTests(StubPlatform platform)
        {
            this.platform = platform;
        }

        [Fact]
        public void ProfileGivesTheTokensUser()
        {
            AccountUserProfileResponse profile = platform.Client().Execute(new AccountUserProfileRequest(platform.User(1, "accessToken")));
            Assert.Equal(platform.User(1, "userId"), profile.UserId);
            Assert.Equal(platform.User(1, "phone"), profile.Phone);
        }
    }
}
