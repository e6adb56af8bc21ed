// Stand-in for the Android native dialog plug-in's answers.
public enum AndroidDialogResult
{
	YES,
	NO
}
