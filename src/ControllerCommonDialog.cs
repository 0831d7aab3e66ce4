/// <summary>
/// The tester options dialog.
/// </summary>
public class ControllerCommonDialog : Dialog
{
}
