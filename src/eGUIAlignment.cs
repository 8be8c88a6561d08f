/// <summary>
/// Gives four alignments explicit values 0 to 3, from none through center, up and down.
/// </summary>
public enum eGUIAlignment{

	Align_None		= 0,  
	Align_Center	= 1,
	Align_Up		= 2,
	Align_Down		= 3,
}
