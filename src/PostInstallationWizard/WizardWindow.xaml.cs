/*
 * Shows the wizard's steps one at a time from a list of factories: three for an upgrade, eight for
 * a fresh install. Only the current step control exists; a new one is built each time a step is
 * shown, so entered data lives in the models passed to the steps. Next asks the step's OnNext and
 * stays put when it returns false; on the last step it closes the window. Back is allowed past the
 * first step when the step permits it.
 */
using System;
using System.Windows;
using System.Windows.Input;

using BuruPostInstaller.PostInstallationWizard.Steps;
using BuruPostInstaller.PostInstallationWizard.Steps.Models;

namespace BuruPostInstaller.PostInstallationWizard;

/// <summary>
/// Drives the steps of a fresh install or an upgrade; each step is created when it is reached.
/// </summary>
public partial class WizardWindow : Window
{
    /// <summary>
    /// Factories rather than controls, so going Back builds the earlier step anew from its model.
    /// </summary>
    private readonly Func<WizardStepControl>[] _steps;
    private int _index;

    public WizardWindow(InstallationConfiguration config)
    {
        InitializeComponent();
        // The installation step follows every page that sets options, and the completion step
        // comes last.
        _steps = config.IsUpgrade
            ?
            [
                () => new WizardStepLicenseUpgrade(config.LicenseConfigurationUpgrade),
                () => new WizardStepInstallation(config),
                () => new WizardStepCompletedUpgrade(config),
            ]
            :
            [
                () => new WizardStepLicenseFresh(config.LicenseConfigurationFresh),
                () => new WizardStepSSHEndpoints(config.SSHEndpointConfiguration),
                () => new WizardStepSSHService(config.SshServiceConfiguration),
                () => new WizardStepWAEndpoints(config.WAEndpointConfiguration),
                () => new WizardStepWAService(config.WAServiceConfiguration),
                () => new WizardStepUserSetup(config.UserSetupConfiguration),
                () => new WizardStepInstallation(config),
                () => new WizardStepCompletedFresh(config),
            ];
        ShowStep(0);
    }

    /// <summary>
    /// Null while InitializeComponent hooks up the buttons' commands, before the first step is shown.
    /// </summary>
    private WizardStepControl? Step => content?.Content as WizardStepControl;

    /// <summary>
    /// For an upgrade, index 2 is the last step; for a fresh install, index 7.
    /// </summary>
    private bool IsLastStep => _index == _steps.Length - 1;

    private void ShowStep(int index)
    {
        _index = index;
        // The previous step control is replaced and no longer referenced by the window.
        content.Content = _steps[index]();
        btnNext.Content = IsLastStep ? "Finish" : "Next";
    }

    /// <summary>
    /// The _index &gt; 0 test runs first, so Step is read only after ShowStep has placed a step.
    /// </summary>
    private void Back_OnCanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = _index > 0 && Step!.CanPrev;

    /// <summary>
    /// A null Step compares unequal to true, so Next stays disabled.
    /// </summary>
    private void Next_OnCanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = Step?.CanNext == true;

    /// <summary>
    /// Going back calls no OnNext, so nothing on the current step is validated.
    /// </summary>
    private void Back_OnExecuted(object sender, ExecutedRoutedEventArgs e) => ShowStep(_index - 1);

    private void Next_OnExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        // Steps whose OnNext runs Validate stay in place while their input is invalid.
        if (!Step!.OnNext())
            return;
        if (IsLastStep)
            Close();
        else
            ShowStep(_index + 1);
    }
}
