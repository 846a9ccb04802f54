/*
 * Builds a small demo window that signs a user in with Read and Update rights on one resource and
 * shows what the application reports about that user. The login comes from the first command-line
 * argument, or else from the current Windows login. SetUser must run before the labels and buttons
 * are built, because they read the login and IsGranted once, when they are created.
 */
using System;
using System.Windows.Forms;
using GallaTor.Domain.Authorization;
using GallaTor.Domain.Authorization.Entities;
using GallaTor.Domain.Authorization.StrongIds;

namespace GallaTor.UI.Winforms.Core.Example;

internal sealed class ExampleUser(string login) : IUser
{
    public string Login => login;
}

internal static class Program
{
    private const string OrdersCode = "ORDERS";

    [STAThread]
    private static void Main(string[] args)
    {
        var app = WinformsApplication<ExampleUser>.Current;
        // These display settings are applied before any control or form in this method is created.
        app.EnableVisualStyles();
        app.SetCompatibleTextRenderingDefault(false);

        var orders = new RessourceId(1);
        app.SetUser(
            new ExampleUser(args.Length > 0 ? args[0] : app.CurrentWindowsUserLogin),
            new PermissionSet(new[]
            {
                new Permission(orders, OrdersCode, TypePermission.Read),
                new Permission(orders, OrdersCode, TypePermission.Update),
            }));

        // The login is read when the application exits, not when the handler is attached.
        app.ApplicationExit += (_, _) => Console.WriteLine($"{app.CurrentAppUserLogin} left the application.");

        var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
        panel.Controls.Add(new Label { AutoSize = true, Text = $"Windows user: {app.CurrentWindowsUserLogin}" });
        panel.Controls.Add(new Label { AutoSize = true, Text = $"Application user: {app.CurrentAppUserLogin}" });
        panel.Controls.Add(new Label { AutoSize = true, Text = $"Real Windows user: {app.IsRealWindowsUser}" });
        // There is one button per TypePermission value. With the rights given above, Read and
        // Update are enabled, while Create and Delete are disabled.
        foreach (TypePermission type in Enum.GetValues(typeof(TypePermission)))
        {
            panel.Controls.Add(new Button { Text = type.ToString(), Enabled = app.IsGranted(OrdersCode, type) });
        }

        var quit = new Button { Text = "Quit" };
        // Exiting through the application object also raises the ApplicationExit handler attached
        // above.
        quit.Click += (_, _) => app.Exit();
        panel.Controls.Add(quit);

        var form = new Form { Text = $"Rights on {OrdersCode}", Width = 320, Height = 320 };
        form.Controls.Add(panel);
        app.Run(form);
    }
}
