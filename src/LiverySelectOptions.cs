/*
 * Lets the player step through the livery names for the current car, saving the chosen index and
 * reloading the livery whenever it changes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LiverySelectOptions : Option
{
	/// <summary>
	/// One row per car, picked by PlayerManager.GetCarConstant(); each row holds four names, and
	/// index 0 is blank.
	/// </summary>
	private List<List<string>> liveryStrings;

	public override void Start()
	{
		this.index = SaveGame.GetInt(PlayerPrefsConstants.SELECTED_LIVERY, 0);
		this.InitLiveries();
		// The highest valid index is taken from the first row, which gives 3 for every row here.
		this.optionListLength = this.liveryStrings[0].Count - 1;
		base.Start();
	}

	private void InitLiveries()
	{
		this.liveryStrings = new List<List<string>>();
		this.liveryStrings.Add(new List<string>
		{
			"blank",
			"camo",
			"selronex",
			"carbon hood"
		});
		this.liveryStrings.Add(new List<string>
		{
			"blank",
			"rasta stripes",
			"selronex",
			"stripes"
		});
		this.liveryStrings.Add(new List<string>
		{
			"blank",
			"das motherland",
			"das is fast",
			"das camo"
		});
		this.liveryStrings.Add(new List<string>
		{
			"blank",
			"bash bars",
			"selronex",
			"camo"
		});
		this.liveryStrings.Add(new List<string>
		{
			"blank",
			"white stripes",
			"selronex",
			"camo"
		});
		this.liveryStrings.Add(new List<string>
		{
			"blank",
			"polka dots",
			"stripes",
			"surf's up"
		});
	}

	public override void Previous()
	{
		if (this.optionListLength > 1 && this.index > 0)
		{
			this.index--;
			this.UpdateOptionTextAndArrows();
			this.Save();
		}
		StartCoroutine(this.WaitToSetSelectedGameObject());
	}

	public override void Next()
	{
		// Stops at the last entry: with index 3 and optionListLength 3, the press changes nothing.
		if (this.optionListLength > 1 && this.index < this.optionListLength)
		{
			this.index++;
			this.UpdateOptionTextAndArrows();
			this.Save();
		}
		StartCoroutine(this.WaitToSetSelectedGameObject());
	}

	public override void UpdateOptionTextAndArrows()
	{
		string text = this.liveryStrings[PlayerManager.GetCarConstant()][this.index];
		this.parentGameobject.transform.Find("Selected/Label").GetComponent<Text>().text = text;
		this.parentGameobject.transform.Find("DeSelected/Label").GetComponent<Text>().text = text;
		this.UpdateArrows();
	}

	/// <summary>
	/// Falls back to the new car's first livery without saving it; the null check skips calls made
	/// before Start has built the table.
	/// </summary>
	public void CarChanged()
	{
		if (this.liveryStrings != null)
		{
			this.index = 0;
			this.UpdateOptionTextAndArrows();
		}
	}

	public override void Save()
	{
		SaveGame.SetInt(PlayerPrefsConstants.SELECTED_LIVERY, this.index);
		// Saving also reloads the livery on the object named Liveries, so the car updates while
		// the player browses.
		GameObject.Find("Liveries").GetComponent<LoadLivery>().Load();
	}
}
