using System.Windows;

using Rebex.BuruSftp.BuruPostInstaller;

namespace BuruPostInstaller.PostInstallationWizard.Steps;

/// <summary>
/// Interaction logic for WizardStepUserSetup.xaml
/// </summary>
public partial class WizardStepUserSetup : WizardStepControl<UserSetupConfiguration>
{
    public WizardStepUserSetup(UserSetupConfiguration config)
        : base(config)
    {
        InitializeComponent();
        pwdPassword.Password = config.Password;
    }

    /// <summary>
    /// A PasswordBox can't be bound, so each change is copied into the model.
    /// </summary>
    private void PwdPassword_OnPasswordChanged(object sender, RoutedEventArgs e) => Context.Password = pwdPassword.Password;

    public override bool OnNext() => Context.Validate();
}
