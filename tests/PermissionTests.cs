/*
 * Checks that IsGranted reflects only the permission set from the latest SetUser call, by both
 * code and id.
 */
using GallaTor.Domain.Authorization;
using GallaTor.Domain.Authorization.Entities;
using GallaTor.Domain.Authorization.StrongIds;
using Xunit;

namespace GallaTor.UI.Winforms.Core.Tests;

public class PermissionTests
{
    private sealed class PermissionUser(string login) : IUser
    {
        public string Login => login;
    }

    [Fact]
    public void SetUserGrantsTheRightsOfItsPermissionSetOnly()
    {
        var app = WinformsApplication<PermissionUser>.Current;
        var orders = new RessourceId(1);

        // No rights are expected before SetUser has been called for this user type.
        Assert.False(app.IsGranted("ORDERS", TypePermission.Read));
        Assert.False(app.IsGranted(orders, TypePermission.Read));

        app.SetUser(new PermissionUser("ALICE"), new PermissionSet(new[] { new Permission(orders, "ORDERS", TypePermission.Read) }));

        Assert.True(app.IsGranted("ORDERS", TypePermission.Read));
        Assert.True(app.IsGranted(orders, TypePermission.Read));
        Assert.False(app.IsGranted("ORDERS", TypePermission.Delete));
        Assert.False(app.IsGranted(orders, TypePermission.Delete));
        // The code lookup is case-sensitive, so the lowercase code is refused.
        Assert.False(app.IsGranted("orders", TypePermission.Read));
        // A different id is refused even though Read is held on id 1.
        Assert.False(app.IsGranted(new RessourceId(2), TypePermission.Read));

        var bob = new PermissionUser("BOB");
        // The second call replaces the rights rather than adding to them, so ORDERS Read is no
        // longer granted.
        app.SetUser(bob, new PermissionSet(new[] { new Permission(new RessourceId(2), "CLIENTS", TypePermission.Update) }));

        Assert.Same(bob, app.User);
        Assert.Equal("BOB", app.CurrentAppUserLogin);
        Assert.False(app.IsGranted("ORDERS", TypePermission.Read));
        Assert.True(app.IsGranted("CLIENTS", TypePermission.Update));
    }
}
