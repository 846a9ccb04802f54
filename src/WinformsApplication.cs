using System;
using System.ComponentModel;
using GallaTor.Domain.Authorization;
using GallaTor.Domain.Authorization.Entities;
using GallaTor.Domain.Authorization.StrongIds;
using GallaTor.Common;
using Microsoft.Win32;
using System.Diagnostics.CodeAnalysis;
using System.Security.Principal;
using System.Threading;
using WinForms = System.Windows.Forms;

namespace GallaTor.UI.Winforms.Core;

[SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1124", Justification = "Wrapping System.Windows.Forms.Application")]
[SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1611", Justification = "Wrapping System.Windows.Forms.Application")]
[SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1615", Justification = "Wrapping System.Windows.Forms.Application")]
[SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623", Justification = "Wrapping System.Windows.Forms.Application")]
public class WinformsApplication<TUser> : IPermissionGranting
    where TUser : class, IUser
{
    private static readonly WinformsApplication<TUser> _current;
    private readonly string _currentWindowsUserLogin;
    private PermissionSet? _userPermissions;
    private string _currentAppUserLogin;

    static WinformsApplication()
    {
        // One instance per TUser type argument, built by the static constructor before first use;
        // the Windows identity is read at that moment and never refreshed.
        _current = new();
    }

    /// <summary>
    /// Protected so other code goes through Current; a derived type can still construct its own,
    /// separate instance.
    /// </summary>
    protected WinformsApplication()
    {
        // The Windows name is upper-cased once here; IsRealWindowsUser upper-cases the application
        // login the same way, so the login matches in any case, as Windows account names do.
        _currentWindowsUserLogin = WindowsIdentity.GetCurrent().Name.ToUpperInvariant();
        _currentAppUserLogin = string.Empty;
    }

    public static WinformsApplication<TUser> Current => _current;

    public IServiceProvider? Services { get; set; }

    public TUser? User { get; private set; }

    /// <summary>
    /// False until SetUser runs, since the empty application login never equals a Windows account
    /// name; both names are compared upper-cased.
    /// </summary>
    public bool IsRealWindowsUser => _currentAppUserLogin.ToUpperInvariant() == _currentWindowsUserLogin;

    public bool IsRunningAppTesteur { get; set; }

    public ApplicationId? CurrentApplicationId { get; set; }

    /// <summary>
    /// Null until a value is assigned, so readers must check for null.
    /// </summary>
    public ServerInformation? ApiServer { get; set; }

    public ServerInformation? DatabaseServer { get; set; }

    public string CurrentWindowsUserLogin => _currentWindowsUserLogin;

    public string CurrentAppUserLogin => _currentAppUserLogin;

    public bool IsGranted(string ressourceCode, TypePermission type)
    {
        // Before SetUser has supplied a permission set, every check is denied rather than
        // throwing, so screens can query permissions during startup.
        if (_userPermissions == null)
        {
            return false;
        }

        return _userPermissions.IsGranted(ressourceCode, type);
    }

    public bool IsGranted(RessourceId resId, TypePermission type)
    {
        if (_userPermissions == null)
        {
            return false;
        }

        return _userPermissions.IsGranted(resId, type);
    }

    /// <summary>
    /// The user, its login and its permission set are replaced together; IsGranted and
    /// IsRealWindowsUser read the last values set here, and nothing restores the previous user.
    /// </summary>
    public void SetUser(TUser user, PermissionSet permissionSet)
    {
        User = user;
        _currentAppUserLogin = user.Login;
        _userPermissions = permissionSet;
    }

    #region From System.Windows.Forms.Application

    /// <summary>
    /// Handlers are attached to the static Windows Forms event, so they stay registered
    /// independently of this object and must be removed through the same accessor.
    /// </summary>
    public event EventHandler ApplicationExit
    {
        add => WinForms.Application.ApplicationExit += value;
        remove => WinForms.Application.ApplicationExit -= value;
    }

    public event EventHandler Idle
    {
        add => WinForms.Application.Idle += value;
        remove => WinForms.Application.Idle -= value;
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public event EventHandler EnterThreadModal
    {
        add => WinForms.Application.EnterThreadModal += value;
        remove => WinForms.Application.EnterThreadModal -= value;
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public event EventHandler LeaveThreadModal
    {
        add => WinForms.Application.LeaveThreadModal += value;
        remove => WinForms.Application.LeaveThreadModal -= value;
    }

    /// <summary>
    /// Subscribing here is the same as subscribing to Application.ThreadException; it only takes
    /// effect for exceptions raised on UI threads.
    /// </summary>
    public event ThreadExceptionEventHandler ThreadException
    {
        add => WinForms.Application.ThreadException += value;
        remove => WinForms.Application.ThreadException -= value;
    }

    public event EventHandler ThreadExit
    {
        add => WinForms.Application.ThreadExit += value;
        remove => WinForms.Application.ThreadExit -= value;
    }

    public bool AllowQuit => WinForms.Application.AllowQuit;

    public RegistryKey CommonAppDataRegistry => WinForms.Application.CommonAppDataRegistry;

    public string CommonAppDataPath => WinForms.Application.CommonAppDataPath;

    public string CompanyName => WinForms.Application.CompanyName;

    public System.Globalization.CultureInfo CurrentCulture => WinForms.Application.CurrentCulture;

    public WinForms.InputLanguage CurrentInputLanguage => WinForms.Application.CurrentInputLanguage;

    public string ExecutablePath => WinForms.Application.ExecutablePath;

#if NET
    public WinForms.HighDpiMode HighDpiMode => WinForms.Application.HighDpiMode;
#endif

    public string LocalUserAppDataPath => WinForms.Application.LocalUserAppDataPath;

    public bool MessageLoop => WinForms.Application.MessageLoop;

    public WinForms.FormCollection OpenForms => WinForms.Application.OpenForms;

    public string ProductName => WinForms.Application.ProductName;

    public string ProductVersion => WinForms.Application.ProductVersion;

    public bool RenderWithVisualStyles => WinForms.Application.RenderWithVisualStyles;

    public string SafeTopLevelCaptionFormat => WinForms.Application.SafeTopLevelCaptionFormat;

    public string StartupPath => WinForms.Application.StartupPath;

    public bool UseWaitCursor => WinForms.Application.UseWaitCursor;

    public string UserAppDataPath => WinForms.Application.UserAppDataPath;

    public RegistryKey UserAppDataRegistry => WinForms.Application.UserAppDataRegistry;

#if NET
    public bool UseVisualStyles => WinForms.Application.UseVisualStyles;
#endif

    public WinForms.VisualStyles.VisualStyleState VisualStyleState => WinForms.Application.VisualStyleState;

    public void EnableVisualStyles() => WinForms.Application.EnableVisualStyles();

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void RegisterMessageLoop(WinForms.Application.MessageLoopCallback callback) => WinForms.Application.RegisterMessageLoop(callback);

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void UnregisterMessageLoop() => WinForms.Application.UnregisterMessageLoop();

    public void AddMessageFilter(WinForms.IMessageFilter value) => WinForms.Application.AddMessageFilter(value);

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public bool FilterMessage(ref WinForms.Message message) => WinForms.Application.FilterMessage(ref message);

    public void Exit() => WinForms.Application.Exit();

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void Exit(CancelEventArgs e) => WinForms.Application.Exit(e);

    public void ExitThread() => WinForms.Application.ExitThread();

    public ApartmentState OleRequired() => WinForms.Application.OleRequired();

    public void OnThreadException(Exception t) => WinForms.Application.OnThreadException(t);

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void RaiseIdle(EventArgs e) => WinForms.Application.RaiseIdle(e);

    public void RemoveMessageFilter(WinForms.IMessageFilter value) => WinForms.Application.RemoveMessageFilter(value);

    /// <summary>
    /// Restart shuts down and relaunches the process, so the user and permissions set here are lost
    /// and must be set again at startup.
    /// </summary>
    public void Restart() => WinForms.Application.Restart();

    public void Run() => WinForms.Application.Run();

    public void Run(WinForms.Form mainForm) => WinForms.Application.Run(mainForm);

    public void Run(WinForms.ApplicationContext context) => WinForms.Application.Run(context);

    public void SetCompatibleTextRenderingDefault(bool defaultValue) => WinForms.Application.SetCompatibleTextRenderingDefault(defaultValue);

#if NET
    public void SetDefaultFont(System.Drawing.Font font) => WinForms.Application.SetDefaultFont(font);
#endif

#if NET
    public bool SetHighDpiMode(WinForms.HighDpiMode highDpiMode) => WinForms.Application.SetHighDpiMode(highDpiMode);
#endif

    public bool SetSuspendState(WinForms.PowerState state, bool force, bool disableWakeEvent) => WinForms.Application.SetSuspendState(state, force, disableWakeEvent);

    public void SetUnhandledExceptionMode(WinForms.UnhandledExceptionMode mode) => WinForms.Application.SetUnhandledExceptionMode(mode);

    public void SetUnhandledExceptionMode(WinForms.UnhandledExceptionMode mode, bool threadScope) => WinForms.Application.SetUnhandledExceptionMode(mode, threadScope);

    #endregion From System.Windows.Forms.Application
}
