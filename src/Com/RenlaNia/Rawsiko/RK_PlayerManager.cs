using UnityEngine;

namespace Com.RenlaNia.Rawsiko
{
	/// <summary>
	/// Drives the side status panel: it refreshes the shown player's data every frame and slides
	/// the panel open or closed.
	/// </summary>
	public class RK_PlayerManager : MonoBehaviour {

		//  Panel vectors
		private		Vector3		m_ClosedPosition1 = new Vector3(-936, 0, 0);
		/// <summary>
		/// Only the x values of the two positions are used. The panel always stays at y = 0 and z =
		/// 0.
		/// </summary>
		private		Vector3		m_OpenPosition1   = new Vector3(-475, 0, 0);

		// Panel animation
		private		float		m_AnimationSpeed	= 1600f;

		public		GameObject	_StatusPanel;
		public		GameObject	_ClosePanelButton;
		public		GameObject	_OpenPanelButton;

		private		bool		m_PanelOpening;
		private		bool		m_PanelClosing;

		public		GameObject	_PlayerName;
		public		GameObject 	_TotAssets;
		public		GameObject 	_TotAssetsToPlace;
		public		GameObject	_AvatarIcon;
		public		GameObject	_AvatarBack;
		public		GameObject	_GameServerStatusOn;
		public		GameObject	_GameServerStatusOff;
		public		GameObject	_GameServerStatusNone;
		public		GameObject	_CurrentPlayerIcon;

		
		void Awake() 
		{
			_ClosePanelButton.SetActive(true);
			_OpenPanelButton.SetActive(false);

			m_PanelOpening 	= false;
			m_PanelClosing 	= false;

			_ClosePanelButton.transform.localScale = new Vector3(1.2f,1.2f,1.0f);
			_OpenPanelButton.transform.localScale  = new Vector3(1.2f,1.2f,1.0f);
		}

		// Use this for initialization
		void Start () 
		{
		}
		
		// Update is called once per frame
		void Update () 
		{		
			// Waits for the match to start, because the current-player lookups below assume
			// players exist.
			if (RK_GameManager.Instance.GameMatch.IsStarted() == false)
				return;

			RK_Player CurrentPlayer = null;

			// Check if the game mode is multiplayer-local or mp-network
			if (RK_GameManager.Instance.GameMatch.GameMatchStatus.MultiplayerType != RK_MULTIPLAYER_TYPE.Local)
			{
				// Take the local player
				CurrentPlayer = RK_GameManager.Instance.GameMatch.GetLocalPlayer();
			}
			else
			{
				CurrentPlayer = RK_GameManager.Instance.GameMatch.GetCurrentPlayer();
			}


			// Set the Avatar colors of the GUI
			_AvatarBack.GetComponent<UnityEngine.UI.Image>().color = RK_GameSettings.Instance.GetAvatarColorByID(CurrentPlayer.ID);

			// Simple manage of the avatar image
			_AvatarIcon.GetComponent<UnityEngine.UI.Image>().sprite = RK_GameManager.Instance.AvatarImage((RK_PLAYER_ID)CurrentPlayer.AvatarID);

			_PlayerName.GetComponent<UnityEngine.UI.Text>().text = CurrentPlayer.Name;
			_PlayerName.GetComponent<UnityEngine.UI.Text>().color = RK_GameSettings.Instance.GetAvatarColorByID(CurrentPlayer.ID);

			_TotAssets.GetComponent<UnityEngine.UI.Text>().text = CurrentPlayer.TotAssets.ToString();
			_TotAssetsToPlace.GetComponent<UnityEngine.UI.Text>().text = "+" + CurrentPlayer.TotAssetsToPLace.ToString();

			// This is for Local Player:  if matches the local player
			if (RK_GameManager.Instance.GameMatch.GameMatchStatus.MultiplayerType != RK_MULTIPLAYER_TYPE.Local)
			{
				// Online, the turn icon appears only while it is the local player's turn.
				_CurrentPlayerIcon.gameObject.SetActive(RK_GameManager.Instance.GameMatch.GameMatchStatus.CurrentPlayerID == RK_GameManager.Instance.GameMatch.GetLocalPlayer().ID);
			}
			// This is for Multiplayer:  always set to true because the player is always the local player 
			else
			{
				_CurrentPlayerIcon.gameObject.SetActive(true);
			}

			UpdatePanel();

			// Set the proper GUI Game Server Connection Status
			if (RK_GameManager.Instance.GameMatch.GameMatchStatus.MultiplayerType != RK_MULTIPLAYER_TYPE.Local)
			{
				// The Game Server is ON
				if (RK_Multiplayer.Instance.IsGameServerOn())
				{
					_GameServerStatusOn.SetActive(true);
					_GameServerStatusOff.SetActive(false);
					_GameServerStatusNone.SetActive(false);
				}
				else
				{
					_GameServerStatusOn.SetActive(false);
					_GameServerStatusOff.SetActive(true);
					_GameServerStatusNone.SetActive(false);
				}
			}
			else
			{
				_GameServerStatusOn.SetActive(false);
				_GameServerStatusOff.SetActive(false);
				_GameServerStatusNone.SetActive(true);
			}

		}

		private void UpdatePanel()
		{
			// Panel closing
			if (m_PanelClosing)
			{
				// If the panel is closed
				if (_StatusPanel.transform.localPosition.x < m_ClosedPosition1.x)
				{
					// Set the final position
					_StatusPanel.transform.localPosition = new Vector3(m_ClosedPosition1.x, 0, 0);
					// Set the relative buttons as requested
					_ClosePanelButton.SetActive(false);
					_OpenPanelButton.SetActive(true);
					
					// Disable the animation
					m_PanelClosing = false;
					// Returning here skips the opening branch for this frame. If both flags are
					// set, the panel closes first and then opens.
					return;
				}
				else
				{
					// Set new position
					_StatusPanel.transform.localPosition = new Vector3(_StatusPanel.transform.localPosition.x - Time.deltaTime * m_AnimationSpeed, 0, 0);
				}
			}
			// Panel opening
			if (m_PanelOpening)
			{
				// If the panel is open
				if (_StatusPanel.transform.localPosition.x > m_OpenPosition1.x)
				{
					// Set the final position
					_StatusPanel.transform.localPosition = new Vector3(m_OpenPosition1.x, 0, 0);
					// Set the relative buttons as requested
					_ClosePanelButton.SetActive(true);
					_OpenPanelButton.SetActive(false);
					
					// Disable the animation
					m_PanelOpening = false;
				}
				else
				{
					// Set new position
					_StatusPanel.transform.localPosition = new Vector3(_StatusPanel.transform.localPosition.x + Time.deltaTime * m_AnimationSpeed, 0, 0);
				}
			}

		}

		public void ClosePanel()
		{
			m_PanelClosing = true;
		}
		public void OpenPanel()
		{
			m_PanelOpening = true;
		}

		public void OnForceManuallyCreatedRoom()
		{
			RK_Multiplayer.Instance.ForceCreateLastRoom();
		}


	}
}
