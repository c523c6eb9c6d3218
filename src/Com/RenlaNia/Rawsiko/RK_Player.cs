using System.Collections.Generic;
using UnityEngine;

namespace Com.RenlaNia.Rawsiko {
	/// <summary>
	/// Per-player game state: troops per territory, owned materials, traded continents and the
	/// in-progress action. Mutators set the modified flag so the state can be sent to the game
	/// server, and the SynchClients parameters queue a matching sync action for other clients.
	/// </summary>
	[System.Serializable]
	public class RK_Player {

	public const string PLAYER_LIVES = "PlayerLives";
	public const string PLAYER_READY = "IsPlayerReady";
	public const string PLAYER_LOADED_LEVEL = "PlayerLoadedLevel";


	// ***************************
	// Private
	// ***************************
	private RK_PLAYER_ID 			m_PlayerID;				// A unique identifyer for the game
	private int 					m_PhotonPlayerID;		// Player ID in the Photon context
	private int 					m_AvatarID;				// The Avatar ID of the player (Deterimines color)
	private string 					m_PlayerName;			// Length & content of the player (for human players) within the game
	private string					m_AvatarIconURL;		// The URL of the Avatar Image stored in the Game Server
	private bool 					m_IsMaster;				// Is a master room
	private bool 					m_IsLocal;				// Is local to the machine 

	private RK_PLAYERSTATUS			m_PlayerStatus;			// Player Status: Playing || Dummy || Over

	private int 					m_TotAssets;			// Total Assets Number (in all territories)
	private int						m_TotAssetsToPlace;		// Total Assets that can be placed at this Turn (depend of N-Cards set)
	private int 					m_TotAddedAssets;		// The Total Assets added within placing phase
	private int 					m_AbsTotAssetsToPlace;	// The Total Assets that can be placed at this Turn (absolute count)

	private bool 					m_SomethingModified;	// If something related to the player have been modified. That means it must be sent to the Game Server
	
	private bool[]					m_TradedContinents;		// This array keeps track if a Continnet has been traded or not

	private List<int>				m_AssetsPerTerritory;	// List of Assets per each territory in the game [39] for normal game

	private List<int>				m_AddedAssetsPerTerritory;	// List of Assets per each territory added at this turn in the game [39] for normal game
	
	private List<int>				m_OwnMaterials;			// List of Materials with an assigned number per each materials [26] in the game for normal game

	private RK_Action 				m_ActiveAction;			// Current action that the player is doing but has not finished it 
	private RK_Objective			m_Objective;			// This player's Objective in the game 

	private int						m_AllowedTrade;			// Trade exchange allowed by the player turn to turn 

	private bool					m_Over;					// This property tell us if a player has completed his objective (over)

	public RK_Player()
	{
		m_PlayerID = RK_PLAYER_ID.Unknown;
		m_PhotonPlayerID = -1;
		// Default avatar until one is assigned. The panel casts AvatarID to RK_PLAYER_ID to pick
		// the avatar image.
		m_AvatarID = (int)RK_PLAYER_ID.Unknown;

		m_PlayerName = "PlayerName";

		m_PlayerStatus = RK_PLAYERSTATUS.Playing;

		m_TotAssets = 0;
		m_TotAssetsToPlace = 0;
		m_TotAddedAssets = 0;
		m_AbsTotAssetsToPlace = 0;

		m_SomethingModified = false;

		m_AvatarIconURL = "";

		// The action is created before Reset and tied to the current ID. The ID setter keeps
		// ParentPlayerID in step afterwards.
		m_ActiveAction = new RK_Action(m_PlayerID);
		// Must be allocated before Reset(), which indexes all six entries and would throw on a
		// null array.
		m_TradedContinents = new bool[6];
		m_Over = false;
		m_AllowedTrade = 0;

		// Reset() allocates the per-territory and material lists, so every list indexer below
		// depends on this call.
		Reset();
	}

	////////////////////////////////////////////////////////
	#region Public properties

	public string Name
	{
		get { return m_PlayerName; }
		set { m_PlayerName = value; }
	}
	public string AvatarIconURL
	{
		get { return m_AvatarIconURL; }
		set { m_AvatarIconURL = value; }
	}

	public RK_PLAYER_ID ID
	{
		get { return m_PlayerID; }
		// The active action keeps its own copy of the owner ID, so both are updated together.
		set { 
			m_PlayerID = value;
			m_ActiveAction.ParentPlayerID = value; }
	}
	public int PhotonID
	{
		get { return m_PhotonPlayerID; }
		set { m_PhotonPlayerID = value; }
	}
	public int AvatarID
	{
		get { return m_AvatarID; }
		set { m_AvatarID = value; }
	}
	public bool Over
	{
		get { return m_Over;}
		set { m_Over = value;}
	}

	public RK_PLAYERSTATUS Status
	{
		get { return m_PlayerStatus; }
		set { m_PlayerStatus = value; }
	}

	public int TotAssets
	{
		get { return m_TotAssets; }
		set { m_TotAssets = value; }
	}

	public int TotAddedAssets
	{
		get { return m_TotAddedAssets; }
		set { m_TotAddedAssets = value; }
	}

	public int TotAssetsToPLace
	{
		get { return m_TotAssetsToPlace; }
		set { m_TotAssetsToPlace = value; }
	}

	public int AbsTotAssetsToPLace
	{
		get { return m_AbsTotAssetsToPlace; }
		set { m_AbsTotAssetsToPlace = value; }
	}

	public List<int> OwnMaterials
	{
		get { return m_OwnMaterials; }
	}

	public RK_Action ActiveAction
	{
		get { return m_ActiveAction; }
		set { m_ActiveAction = value; }
	}

	public RK_Objective Objective
	{
		get { return m_Objective; }
		set { m_Objective = value; }
	}

	public int AllowedTrade
	{
		get { return m_AllowedTrade; }
		set { m_AllowedTrade = value; }
	}

	public bool IsMaster
	{
		get { return m_IsMaster;}
		set { m_IsMaster = value;}
	}
	public bool IsLocal
	{
		get { return m_IsLocal;}
		set { m_IsLocal = value;}
	}

	#endregion

	////////////////////////////////////////////////////////
	#region Public methods

	public void 			Reset()
	{
		// The lists are cleared and refilled rather than replaced, so a caller holding the
		// OwnMaterials list still sees the reset values.
		if (m_AssetsPerTerritory != null)
			m_AssetsPerTerritory.Clear();
		else
			m_AssetsPerTerritory = new List<int>();

		// Always 39 entries, indexed by (int)RK_TERRITORY_ID. Any ID cast outside 0..38 throws on
		// access.
		for (int i=0; i<(int)RK_TERRITORY_ID.NUM; i++) 
		{
			m_AssetsPerTerritory.Add(0);
		}

		if (m_AddedAssetsPerTerritory != null)
			m_AddedAssetsPerTerritory.Clear();
		else
			m_AddedAssetsPerTerritory = new List<int>();

		for (int i=0; i<(int)RK_TERRITORY_ID.NUM; i++) 
		{
			m_AddedAssetsPerTerritory.Add(0);
		}

		if (m_OwnMaterials != null)
			m_OwnMaterials.Clear();
		else
			m_OwnMaterials = new List<int>();

		// Always 26 entries, indexed by (int)RK_MATERIALS_ID. Each value counts how many owned
		// territories supply that material.
		for (int i=0; i<(int)RK_MATERIALS_ID.NUM; i++) 
		{
			m_OwnMaterials.Add(0);
		}

		for (int i=0; i<6; i++) 
		{
			m_TradedContinents[i] = false;
		}
		m_Over = false;
		m_AllowedTrade = 0;
	}


	/// <summary>
	/// Have something related to the player (n assets, territories, materials, etc..) been modified
	/// </summary>
	public bool 			SomethingModified()
	{
		return m_SomethingModified;
	}


	/// <summary>
	/// The something ralted to the player has been reset
	/// </summary>
	public void 			ResetSomethingModified()
	{
		m_SomethingModified = false;
	}


	/// <summary>
	/// Check if the player lives for a give territory
	/// </summary>
	public bool				HasThisTerritory(RK_TERRITORY_ID TerritoryID)
	{
		// A territory counts as owned only while it holds at least one troop, so ownership here
		// follows troop count rather than Territory.ParentID.
		return (m_AssetsPerTerritory[(int)TerritoryID] > 0) ;
	}

	/// <summary>
	/// Gets the assets by territory ID.
	/// </summary>
	public int				GetAssetsByTerritory(RK_TERRITORY_ID TerritoryID)
	{
		return m_AssetsPerTerritory[(int)TerritoryID];
	}


	/// <summary>
	/// Gets the added assets by territory ID.
	/// </summary>
	public int				GetAddedAssetsByTerritory(RK_TERRITORY_ID TerritoryID)
	{
		return m_AddedAssetsPerTerritory[(int)TerritoryID];
	}

	/// <summary>
	/// Clears the per-turn placement record, so every troop becomes movable again in ManageAction.
	/// </summary>
	public void				ResetAddAssetsPerTerritory()
	{
		for (int i=0; i<(int)RK_TERRITORY_ID.NUM; i++) 
		{
			m_AddedAssetsPerTerritory[i] = 0;
		}

		m_TotAddedAssets = 0;
	}

	/// <summary>
	/// Adds Assets to a Territory ID for Placement phase
	/// </summary>
	public bool				AddAssetToTerritory(RK_Territory Territory, int AssetsToAdd, bool SynchClients)
	{
		// Skipped for dynamic territories
		if (Territory.ID == RK_TERRITORY_ID.Unknown)
			return false;

		// Check if assigned to the relative territory
		if (Territory.ParentID != this.ID)
		{
			RK_MessageManager.Instance.AddMessage(I2.Loc.ScriptLocalization.WM_NOTTHEOWNER, RK_MESSAGE_TYPE.Warning);
			Debug.Log("The player is not the owner of this Territory");
			return false;
		}

		// AssetsToAdd may be negative, because moves and occupations subtract from the source
		// territory this way.
		m_AssetsPerTerritory[(int)Territory.ID] += AssetsToAdd;

		// Only positive additions count as placed this turn. Removals leave the per-turn record
		// unchanged.
		if (AssetsToAdd > 0)
		{
			m_AddedAssetsPerTerritory[(int)Territory.ID] += AssetsToAdd; 
			m_TotAddedAssets += AssetsToAdd;
		}

		// Manage lost territory ? 
		if (m_AssetsPerTerritory[(int)Territory.ID] <= 0)
		{
			ManageLostTerritory(Territory.ID);
		}

		// The total is recomputed from all 39 entries rather than adjusted in place, so it stays
		// consistent even after lost-territory handling.
		ComputeTotalAssets();

		// Set that something is changed
		m_SomethingModified = true;

		if (SynchClients)
		{
			RK_SynchAction SynchAct = new RK_SynchAction();
			SynchAct.SynchActionID = RK_SYNCHACTION_ID.RK_SA_ADDASSETTOTERRITORY;
			SynchAct.TerritoryID = Territory.ID;
			SynchAct.PlayerID = this.ID;
			SynchAct.Assets = AssetsToAdd;

			RK_SynchActionsDispatcher.Instance.AddSynchActionToSend(SynchAct);
		}
			
		return true;
	}


	/// <summary>
	/// Removes the materials of a lost Territory ID and frees the territory
	/// </summary>
	public void				ManageLostTerritory(RK_TERRITORY_ID TerritoryID)
	{
		// This reads the shared map territory and clears its owner there, so the change is visible
		// to every holder of that map.
		RK_Territory TheTerritory = RK_GameManager.Instance.GameMatch.Map.GetTerritoryByID(TerritoryID);
		List<RK_MATERIALS_ID> Materials = TheTerritory.Materials;

		for (int i=0; i<Materials.Count; i++)
		{
			// One unit is removed per material of the territory, mirroring AddMaterialByTerritory.
			// Counts may go negative, which is only logged.
			m_OwnMaterials[(int)Materials[i]] --;
			if (m_OwnMaterials[(int)Materials[i]] < 0)
				Debug.Log("ManageLostTerritory() ERROR! OwnMaterials Number negative???");

		}

		// Set that something is changed
		m_SomethingModified = true;

		TheTerritory.ParentID = RK_PLAYER_ID.Unknown;
	}


	/// <summary>
	/// Adds a number of Materials of a Material ID to the player
	/// </summary>
	public void				AddMaterialToTerritory(RK_MATERIALS_ID MaterialID, int MaterialsToAdd)
	{
		if (MaterialID == RK_MATERIALS_ID.Unknown)
			return;

		m_OwnMaterials[(int)MaterialID] += MaterialsToAdd;
		if (m_OwnMaterials[(int)MaterialID] < 0)
			Debug.Log("AddMaterialToTerritory() ERROR! OwnMaterials Number negative???");

		// Set that something is changed
		m_SomethingModified = true;
	}


	/// <summary>
	/// Marks a Continent as traded by the player
	/// </summary>
	public void			TradedWithContinent(RK_CONTINENT_ID ContinentID)
	{
		m_TradedContinents[(int)ContinentID] = true;
	}

	public bool			HasTradedWithContinent(RK_CONTINENT_ID ContinentID)
	{
		return m_TradedContinents[(int)ContinentID];
	}

	/// <summary>
	/// Add material reference to the player
	/// </summary>
	public void			AddMaterial(RK_MATERIALS_ID MaterialID)
	{
		if (MaterialID == RK_MATERIALS_ID.Unknown)
			return;

		m_OwnMaterials[(int)MaterialID] ++;

		// Set that something is changed
		m_SomethingModified = true;
	}

	/// <summary>
	/// Add material reference to the player from a Continent Territory
	/// </summary>
	public void			AddMaterialByTerritory(RK_TERRITORY_ID TerritoryID, bool SynchClients)
	{
		if (TerritoryID == RK_TERRITORY_ID.Unknown)
			return;
		
		// A fresh RK_Territory is built only to read its material list. The map's territory object
		// is left untouched.
		RK_Territory TheTerritory = new RK_Territory(TerritoryID);
		List<RK_MATERIALS_ID> Materials = TheTerritory.Materials;

		for (int i=0; i<Materials.Count; i++)
		{
			Debug.Log("Add Material: " + Materials[i].ToString() + " on " + Materials.Count.ToString());
			m_OwnMaterials[(int)Materials[i]] ++;
		}

		// Set that something is changed
		m_SomethingModified = true;

		if (SynchClients)
		{
			RK_SynchAction SynchAct = new RK_SynchAction();
			SynchAct.SynchActionID = RK_SYNCHACTION_ID.RK_SA_ADDMATERIALBYTERRITORY;
			SynchAct.TerritoryID = TerritoryID;
			SynchAct.PlayerID = this.ID;

			RK_SynchActionsDispatcher.Instance.AddSynchActionToSend(SynchAct);
		}

	}

	public void 			RemoveAction(bool SynchClients)
	{
		m_ActiveAction.Reset();

		if (SynchClients)
		{
			RK_SynchAction SynchAct = new RK_SynchAction();
			SynchAct.SynchActionID = RK_SYNCHACTION_ID.RK_SA_REMOVEACTION;
			SynchAct.PlayerID = this.ID;

			RK_SynchActionsDispatcher.Instance.AddSynchActionToSend(SynchAct);
		}
	}

	/// <summary>
	/// Manages the player Action.
	/// </summary>
	public bool 			ManageAction(RK_Territory Territory, bool SynchClients)
	{
		// Manage the Action based on current Action or not
		
		if (this.ActiveAction.IsActive)
		{
			// Choosing second Territory 
			if (this.ActiveAction.ActionType == RK_ACTION_TYPE.Unknown)
			{
				
				// If it's a Neighbour
				if (this.ActiveAction.TerritoryFrom.IsNeighbor(Territory.ID))
				{
					RK_SoundManager.Instance.Play(RK_SOUNDS._07_TerritorySelection);

					// Set the second territory
					this.ActiveAction.TerritoryTo = Territory;
					// Set the Action of this Player
					if (Territory.ParentID == this.ID)
					{
						// Set as Move action
						this.ActiveAction.ActionType = RK_ACTION_TYPE.Move;
					}
					else if (Territory.ParentID == RK_PLAYER_ID.Unknown)
					{
						// Set as Occupy action
						this.ActiveAction.ActionType = RK_ACTION_TYPE.Occupy;
					}
					else if (Territory.ParentID != this.ID)
					{
						// Set as Attack action
						this.ActiveAction.ActionType = RK_ACTION_TYPE.Attack;
						// Reduce Max Assets to use
						if (this.ActiveAction.AssetsToUse > 3)
							this.ActiveAction.MaxAssetsToUse = this.ActiveAction.AssetsToUse = 3;
					}

					if (SynchClients)
					{
						RK_SynchAction SynchAct = new RK_SynchAction();
						SynchAct.SynchActionID = RK_SYNCHACTION_ID.RK_SA_MANAGEACTION;
						SynchAct.PlayerID = this.ID;
						SynchAct.TerritoryID = Territory.ID;

						RK_SynchActionsDispatcher.Instance.AddSynchActionToSend(SynchAct);
					}
				}
				else
				{
					RK_MessageManager.Instance.AddMessage(I2.Loc.ScriptLocalization.WM_NEIGHTBORSTARTING, RK_MESSAGE_TYPE.Warning);
					Debug.Log("Territory must be a neighbor of starting territory");
					RK_SoundManager.Instance.Play(RK_SOUNDS._04_WrongOperation);

					return false;
				}
			}
			else
			{
				// The action type is already fixed, so further territory clicks are rejected until
				// the action is applied or removed.
				Debug.Log("Action is already in place!");
				RK_SoundManager.Instance.Play(RK_SOUNDS._04_WrongOperation);
				return false;
			}
		}
		else
		{
			// If new starting Action
			if (Territory.ParentID == this.ID)
			{
				// Troops placed this turn cannot leave. For example, 5 troops with 2 added this
				// turn gives 3 movable troops.
				this.ActiveAction.MaxAssetsToUse = this.m_AssetsPerTerritory[(int)Territory.ID] - this.m_AddedAssetsPerTerritory[(int)Territory.ID];
				
				if (this.ActiveAction.MaxAssetsToUse <= 0)
				{
					// Add message to GUI
					this.ActiveAction.MaxAssetsToUse = 0;

					// Zero movable troops refuses the start, leaving IsActive false and the action
					// unchanged apart from a zero maximum.
					RK_MessageManager.Instance.AddMessage("No asset available on this territory!", RK_MESSAGE_TYPE.Warning);
					
					Debug.Log("No asset available on this territory!");
					RK_SoundManager.Instance.Play(RK_SOUNDS._04_WrongOperation);

					return false;
				}

				this.ActiveAction.TerritoryFrom 	= Territory;
				this.ActiveAction.TerritoryTo 		= null;
				this.ActiveAction.ActionType 		= RK_ACTION_TYPE.Unknown;
				// By default all movable troops are committed. An attack target later caps this at
				// 3.
				this.ActiveAction.AssetsToUse 		= this.ActiveAction.MaxAssetsToUse;
				this.ActiveAction.IsActive 			= true;
				
				if (SynchClients)
				{
					RK_SynchAction SynchAct = new RK_SynchAction();
					SynchAct.SynchActionID = RK_SYNCHACTION_ID.RK_SA_MANAGEACTION;
					SynchAct.PlayerID = this.ID;
					SynchAct.TerritoryID = Territory.ID;

					RK_SynchActionsDispatcher.Instance.AddSynchActionToSend(SynchAct);
				}

				RK_SoundManager.Instance.Play(RK_SOUNDS._07_TerritorySelection);
			}
			else
			{
				RK_SoundManager.Instance.Play(RK_SOUNDS._04_WrongOperation);
				RK_MessageManager.Instance.AddMessage("Invalid Action! Current player doesn't own this territory", RK_MESSAGE_TYPE.Warning);
				Debug.Log("Invalid Action! Current player doesn't own this territory");
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Applies the player Action.
	/// </summary>
	public RK_ACTION_RESULT ApplyAction(bool SynchClients)
	{
		// Apply the Action based on current Action or not
		switch (this.m_ActiveAction.ActionType)
		{
			case RK_ACTION_TYPE.Occupy : 
			{
				// Set the parent of the territory 
				m_ActiveAction.TerritoryTo.ParentID = this.ID;

				// To conquered territory
				this.AddAssetToTerritory(m_ActiveAction.TerritoryTo, this.m_ActiveAction.AssetsToUse, false);
					
				// From
				this.AddAssetToTerritory(m_ActiveAction.TerritoryFrom, -this.m_ActiveAction.AssetsToUse, false);

				// Add the reference to materials
				this.AddMaterialByTerritory(this.m_ActiveAction.TerritoryTo.ID, false);
					
				// Set action as OK
				this.m_ActiveAction.ActionResult = RK_ACTION_RESULT.OK;
					
				break;
			}
			case RK_ACTION_TYPE.Move : 
			{
				// to
				this.AddAssetToTerritory(m_ActiveAction.TerritoryTo, this.m_ActiveAction.AssetsToUse, false);
				// from
				this.AddAssetToTerritory(m_ActiveAction.TerritoryFrom, -this.m_ActiveAction.AssetsToUse, false);
					
				// Set action as OK
				this.m_ActiveAction.ActionResult = RK_ACTION_RESULT.OK;

				break;
			}
			case RK_ACTION_TYPE.Attack : 
			{
				// Attacks change nothing here. The result is whatever ActionResult already holds,
				// and the action is still reset and synced.
				break;
			}
			default:
			{
				Debug.Log("Incomplete Action!");
				RK_SoundManager.Instance.Play(RK_SOUNDS._04_WrongOperation);
				this.m_ActiveAction.ActionResult = RK_ACTION_RESULT.Unknown;

				break;
			}
		}

		// The result is captured before Reset(), which clears the action.
		RK_ACTION_RESULT Result = this.m_ActiveAction.ActionResult;

		// Reset action
		this.m_ActiveAction.Reset();

		if (SynchClients)
		{
			RK_SynchAction SynchAct = new RK_SynchAction();
			SynchAct.SynchActionID = RK_SYNCHACTION_ID.RK_SA_APPLYACTION;
			SynchAct.PlayerID = this.ID;

			RK_SynchActionsDispatcher.Instance.AddSynchActionToSend(SynchAct);
		}

		return Result;
	}

	/// <summary>
	/// Computes the player total assets.
	/// </summary>
	public void				ComputeTotalAssets()
	{
		m_TotAssets = 0;
		
		for (int i=0; i<(int)RK_TERRITORY_ID.NUM; i++)
		{
			m_TotAssets += m_AssetsPerTerritory[i];
		}
	}
	/// <summary>
	/// One reinforcement per three distinct materials owned, rounded up. For example, 7 materials
	/// gives ceil(7/3) = 3, and 0 materials gives 0.
	/// </summary>
	public void				ComputeAssetsToPlace()
	{
		m_TotAssetsToPlace = 0;

		for (int i=0; i<(int)RK_MATERIALS_ID.NUM; i++)
		{
			if (m_OwnMaterials[i] > 0)
			{
				m_TotAssetsToPlace ++;
			}
		}

		int EffectiveTotalAssetsToPlace = m_TotAssetsToPlace;
		m_TotAssetsToPlace = (int)System.Math.Ceiling((float)EffectiveTotalAssetsToPlace/3.0f);

	}
	/// <summary>
	/// Same formula as ComputeAssetsToPlace, but stored separately so the absolute count survives
	/// changes to TotAssetsToPLace.
	/// </summary>
	public void				ComputeAbsAssetsToPlace()
	{
		m_AbsTotAssetsToPlace = 0;

		for (int i=0; i<(int)RK_MATERIALS_ID.NUM; i++)
		{
			if (m_OwnMaterials[i] > 0)
			{
				m_AbsTotAssetsToPlace ++;
			}
		}

		int EffectiveTotalAssetsToPlace = m_AbsTotAssetsToPlace;
		m_AbsTotAssetsToPlace = (int)System.Math.Ceiling((float)EffectiveTotalAssetsToPlace/3.0f);
	}

	/// <summary>
	/// Gets the player own materials number.
	/// </summary>
	public int				GetOwnMaterialsNumber()
	{
		int MaterialsCount = 0;

		for (int i=0; i<(int)RK_MATERIALS_ID.NUM; i++)
		{
			if (m_OwnMaterials[i] > 0)
			{
				MaterialsCount ++;
			}
		}

		return MaterialsCount;
	}


	/// <summary>
	/// Gets the player own territories number.
	/// </summary>
	public int				GetOwnTerritoriesNumber()
	{
		int TotTerritories = 0;

		for (int i=0; i<(int)RK_TERRITORY_ID.NUM; i++) 
		{
			if (m_AssetsPerTerritory[i] > 0)
			{
				TotTerritories ++;
			}
		}

		return TotTerritories;
	}


	#endregion

	}

}
