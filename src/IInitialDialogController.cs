/// <summary>
/// Receives the answer of the first-run dialog (InitialDialogController): the yes or the no button.
/// </summary>
public interface IInitialDialogController
{
	void OnTouchYes();
	void OnTouchNo();
}
