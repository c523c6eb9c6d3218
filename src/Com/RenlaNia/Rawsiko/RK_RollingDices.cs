using UnityEngine;
using System;
using System.Collections.Generic;

namespace Com.RenlaNia.Rawsiko
{

/// <summary>
/// Animates the attack and defence dice for a set time, then turns each die to its rolled face and
/// enlarges the dice that won their pair.
/// </summary>
public class RK_RollingDices : MonoBehaviour {

	// container of dices
	public GameObject[] _DicesToAttackBack;
	public GameObject[] _DicesToDefendBack;

	public GameObject[] _DicesToAttack;
	public GameObject[] _DicesToDefend;

	private int			_TotAssetToAttack;
	private int			_TotAssetToDefence;

	// rolling dice parameters
	protected bool 	rolling;
	protected float rollTime;
	private DateTime rollTimeStart;
	public float rollAnimTime = 2f;			// Rolling time animation 
	public float deltaRotX = 1f;			// Speed X of rotating dice
	public float deltaRotY = 2f;			// Speed Y of rotating dice
	public float deltaRotZ = 3f;			// Speed Z of rotating dice

	private List<int> StrikerkDicesRes;	    // Results of Striker's Dices
	private List<int> DefenderkDicesRes;	// Results Defender's Dices

	/// <summary>
	/// Three entries, one per compared dice pair. Pairs that are not compared keep their old value.
	/// </summary>
	private List<int> AttackResults;			// 1 = Striker Wins, 0 = Defender wins

	// init dices
	void Start() 
	{	
		StrikerkDicesRes 	= new List<int>();
		DefenderkDicesRes 	= new List<int>();
		AttackResults		= new List<int>();

		// Result lists always hold three entries. The dice arrays must not be longer than three,
		// or indexing throws in Update.
		for (int i=0; i<3; i++)
		{
			StrikerkDicesRes.Add(0);
			DefenderkDicesRes.Add(0);
			AttackResults.Add(0);
		}

		_TotAssetToAttack = 0;
		_TotAssetToDefence = 0;

		// init random stable position of dices
		for (int i = 0; i < _DicesToAttack.Length; i++)
		{	
			_DicesToAttack [i].transform.Rotate (new Vector3(UnityEngine.Random.value * 360, UnityEngine.Random.value * 360, UnityEngine.Random.value * 360));
		}

		// init random stable position of dices
		for (int i = 0; i < _DicesToDefend.Length; i++)
		{
			_DicesToDefend [i].transform.Rotate (new Vector3(UnityEngine.Random.value * 360, UnityEngine.Random.value * 360, UnityEngine.Random.value * 360));
		}
	}

	void Update() 
	{
		// Check if the action is started
		if (rolling) 
		{
			// Check if it's fineshed with the animation
			if ((DateTime.Now - rollTimeStart).TotalSeconds < rollAnimTime) 
			{
				// Rotate all dices
				for (int i = 0; i < _DicesToAttack.Length; i++) 
				{
					_DicesToAttack [i].transform.Rotate (new Vector3(deltaRotX, deltaRotY, deltaRotZ));
				}

				for (int i = 0; i < _DicesToDefend.Length; i++) 
				{
					_DicesToDefend [i].transform.Rotate (new Vector3(deltaRotX, deltaRotY, deltaRotZ));
				}
			}
			// Else the animation ended
			else 
			{
				// Set the final position of the attack dices
				for (int i = 0; i < _DicesToAttack.Length; i++) 
				{
					SetDiceFinalPos (_DicesToAttack [i], StrikerkDicesRes [i], (i < _TotAssetToDefence) ? AttackResults[i] : 0);
				}

				// Set the final position of the defence dices
				for (int i = 0; i < _DicesToDefend.Length; i++) 
				{
					// A defence die is enlarged exactly when the attacker lost that pair; a die
					// without a pair is not.
					SetDiceFinalPos (_DicesToDefend [i], DefenderkDicesRes [i], (i < _TotAssetToAttack && AttackResults[i]==0)?1:0);
				}

				// Set the whole animation as done
				rolling = false;

				// Stop rolling dice
				RK_SoundManager.Instance.StopPlay(RK_SOUNDS._23_RollingDices);

				// Won
				RK_SoundManager.Instance.Play(RK_SOUNDS._13_ApplicationWon);
			}
		}
	}

	/// <summary>
	/// Rolls the dices.
	/// </summary>
	public void RollDices() 
	{
		RollDices(3, 2);
	}

	/// <summary>
	/// Shows only the requested number of dice. The back arrays must be at least as long as the
	/// front arrays.
	/// </summary>
	public void RollDices(int TotAssetToAttack, int TotAssetToDefence)
	{
		_TotAssetToAttack = TotAssetToAttack;
		_TotAssetToDefence = TotAssetToDefence;

		float DicesScale = 50.0f;

		// Set all dices
		for (int i = 0; i < _DicesToAttack.Length; i++)
		{	
			_DicesToAttack [i].transform.localScale = new Vector3 (DicesScale, DicesScale, DicesScale);
			_DicesToAttack [i].SetActive(i<_TotAssetToAttack);
			_DicesToAttackBack[i].SetActive(i<_TotAssetToAttack);
		}
		
		for (int i = 0; i < _DicesToDefend.Length; i++)
		{
			_DicesToDefend [i].transform.localScale = new Vector3 (DicesScale, DicesScale, DicesScale);
			_DicesToDefend [i].SetActive(i<_TotAssetToDefence);		
			_DicesToDefendBack[i].SetActive(i<_TotAssetToDefence);
		}

		// Generate the random dices result, unused dices are cleared
		for (int i = 0; i < StrikerkDicesRes.Count; i++) 
		{
			// Range with int bounds excludes the maximum, so each roll is 1 to 6. Unused slots
			// become 0 so they sort to the end.
			StrikerkDicesRes[i] = (i < _TotAssetToAttack) ? UnityEngine.Random.Range (1, 7) : 0;
		}
		for (int i = 0; i < DefenderkDicesRes.Count; i++) 
		{
			DefenderkDicesRes[i] = (i < _TotAssetToDefence) ? UnityEngine.Random.Range (1, 7) : 0;
		}

		// Order the list by the biggest number
		StrikerkDicesRes.Sort();
		StrikerkDicesRes.Reverse();
		DefenderkDicesRes.Sort();
		DefenderkDicesRes.Reverse();


		// Compute the numebr of dices by which the Striker won
		int MinValue = (_TotAssetToAttack<_TotAssetToDefence)?_TotAssetToAttack:_TotAssetToDefence;
		int WinnedDices = 0;
		for (int i=0; i<MinValue; i++)
		{
			if (StrikerkDicesRes[i] > DefenderkDicesRes[i])
			{
				// Add to the # of WinnedDices
				WinnedDices ++;

				// Set the result
				AttackResults[i] = 1;
			}
			// Set this to Defence Winning
			else
			{
				// Set the result
				AttackResults[i] = 0;
			}
		}
			
		string DebugStr = "Dices: Striker ";
		for (int i=0; i<StrikerkDicesRes.Count; i++)
		{
			DebugStr += " " + StrikerkDicesRes[i].ToString();
		}
		DebugStr += " Defender ";
		for (int i=0; i<DefenderkDicesRes.Count; i++)
		{
			DebugStr += " " + DefenderkDicesRes[i].ToString();
		}

		DebugStr += " Winners ";
		for (int i=0; i<AttackResults.Count; i++)
		{
			DebugStr += " " + AttackResults[i].ToString();
		}
		Debug.Log(DebugStr);
		
		// init dice rolling: set it on animation state
		rollTime = 0f;
		rolling = true;

		rollTimeStart = DateTime.Now;

		// Rolling sound
		RK_SoundManager.Instance.Play(RK_SOUNDS._23_RollingDices);
	}

	/// <summary>
	/// Sets the dice final position. Right-standing
	/// </summary>
	/// <param name="dice">Dice.</param>
	/// <param name="res">Res.</param>
	private void SetDiceFinalPos(GameObject dice, int res, int won)
	{
		float BigDiceScale = 65.0f;
		// Each case turns the die to show face res. Values outside 1 to 6, such as 0 for an unused
		// slot, leave the die unchanged.
		switch (res) 
		{
			// Rotate as res 1
		case 1: 
			{
				dice.transform.rotation = Quaternion.Euler(180,0,0); 
				if (won == 1)
				{
					dice.transform.localScale = new Vector3(BigDiceScale, BigDiceScale, BigDiceScale);
				}
				break;
			}
			// Rotate as res 2
		case 2: 
			{
				dice.transform.rotation = Quaternion.Euler(90,0,0);
				if (won == 1)
				{
					dice.transform.localScale = new Vector3(BigDiceScale, BigDiceScale, BigDiceScale);
				}	
				break;
			}
			// Rotate as res 3
		case 3: 
			{
				dice.transform.rotation = Quaternion.Euler(90,0,90);
				if (won == 1)
				{
					dice.transform.localScale = new Vector3(BigDiceScale, BigDiceScale, BigDiceScale);
				}	
				break;
			}
			// Rotate as res 4
		case 4: 
			{
				dice.transform.rotation = Quaternion.Euler(0,90,0);
				if (won == 1)
				{
					dice.transform.localScale = new Vector3(BigDiceScale, BigDiceScale, BigDiceScale);
				}	
				break;
			}
			// Rotate as res 5
		case 5: 
			{
				dice.transform.rotation = Quaternion.Euler(90,180,0);
				if (won == 1)
				{
					dice.transform.localScale = new Vector3(BigDiceScale, BigDiceScale, BigDiceScale);
				}
				break;
			}
			// Rotate as res 6
		case 6: 
			{
				dice.transform.rotation = Quaternion.Euler(0,0,0);
				if (won == 1)
				{
					dice.transform.localScale = new Vector3(BigDiceScale, BigDiceScale, BigDiceScale);
				}
				break;
			}
		}
	}
}

}
