using System.Windows.Controls;

using Rebex.SftpServer.Util;

namespace BuruPostInstaller.PostInstallationWizard.Steps;

/// <summary>
/// Non-generic base, so the wizard can drive every step through the same members.
/// </summary>
public class WizardStepControl : UserControl
{
    /// <returns><c>true</c> if navigation to the next step is allowed.</returns>
    public virtual bool OnNext() => true;

    /// <summary>Determines whether the step allows to proceed to the next step.</summary>
    public virtual bool CanNext => true;

    /// <summary>
    /// Determines whether the step allows to proceed to the previous step.
    /// </summary>
    public virtual bool CanPrev => true;
}

public class WizardStepControl<TDataContext> : WizardStepControl
  where TDataContext : ModelBase
{
    /// <summary>
    /// The model becomes the DataContext, so XAML bindings and Context share one object.
    /// </summary>
    protected WizardStepControl(TDataContext context) => DataContext = context;

    /// <summary>
    /// The cast fails if the DataContext is later replaced with a model of another type.
    /// </summary>
    protected TDataContext Context => (TDataContext)DataContext;
}
