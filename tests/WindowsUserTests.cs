/*
 * Checks that IsRealWindowsUser compares the application login with the Windows login and ignores
 * case.
 */
using GallaTor.Domain.Authorization;
using GallaTor.Domain.Authorization.Entities;
using Xunit;

namespace GallaTor.UI.Winforms.Core.Tests;

public class WindowsUserTests
{
    private sealed class WindowsUser(string login) : IUser
    {
        public string Login => login;
    }

    [Fact]
    public void IsRealWindowsUserWhenLoginEqualsTheWindowsNameInAnyCase()
    {
        var app = WinformsApplication<WindowsUser>.Current;
        // The rights are empty because this test only looks at the logins.
        var noRights = new PermissionSet(new Permission[0]);

        app.SetUser(new WindowsUser(app.CurrentWindowsUserLogin), noRights);
        Assert.True(app.IsRealWindowsUser);

        app.SetUser(new WindowsUser(app.CurrentWindowsUserLogin.ToLowerInvariant()), noRights);
        Assert.True(app.IsRealWindowsUser);

        // Any extra character breaks the match.
        app.SetUser(new WindowsUser(app.CurrentWindowsUserLogin + "X"), noRights);
        Assert.False(app.IsRealWindowsUser);
    }
}
