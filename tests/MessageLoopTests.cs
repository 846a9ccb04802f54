/*
 * Checks that Run returns once its form closes, and that OnThreadException passes the exception to
 * subscribed handlers.
 */
using System;
using System.Windows.Forms;
using GallaTor.Domain.Authorization.Entities;
using Xunit;

namespace GallaTor.UI.Winforms.Core.Tests;

public class MessageLoopTests
{
    private sealed class LoopUser(string login) : IUser
    {
        public string Login => login;
    }

    [Fact]
    public void RunReturnsWhenTheFormClosesAndThreadExceptionsReachTheHandler()
    {
        var app = WinformsApplication<LoopUser>.Current;
        using var form = new Form();
        // Closing the form as soon as it is shown lets Run return without any user input.
        form.Shown += (_, _) => form.Close();
        app.Run(form);
        Assert.False(form.Visible);

        var thrown = new InvalidOperationException("boom");
        Exception? caught = null;
        System.Threading.ThreadExceptionEventHandler handler = (_, e) => caught = e.Exception;
        app.ThreadException += handler;
        try
        {
            app.OnThreadException(thrown);
        }
        finally
        {
            // The handler is removed in finally, so later uses of the same application object
            // don't receive it.
            app.ThreadException -= handler;
        }

        Assert.Same(thrown, caught);
    }
}
