/*
 * Holds a static list of eight car colour names.
 */
using UnityEngine;

public class CarColorStrings {

	static public string[] carColors = {	"White",
											"Blue",
											"Grey",
											"Noir",
											"Orange",
											"Green",
											"Yellow",
											"Pink"	};

	public CarColorStrings()
	{
	}

	static public int GetNumColors()
	{
		// Returns Length minus one, so 7 for eight names: the highest valid index rather than the
		// count.
		return (carColors.Length - 1);
	}
	
}
