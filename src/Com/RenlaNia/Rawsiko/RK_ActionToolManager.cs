/*
 * Shows the current player's pending action in the HUD and runs the dice animation and resolution
 * of attacks. Each frame, Update reads the active action of the current player to choose which of
 * the three action panels is visible and to fill in the territory and asset labels, then spins the
 * dice while `rolling` is set. An attack is resolved in two steps that must run in order:
 * ManageAttackBefore shows one die per attacking asset and up to three defending dice and sets
 * `rolling`. ManageAttackAfter, a coroutine, then rolls or receives the values, applies losses and
 * territory ownership, sets the dice on their final faces and hides them after a second delay. The
 * local path rolls the dice and queues sync actions for other clients. SynchManageAttackAfter
 * replays the received values without rolling.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Com.RenlaNia.Rawsiko
{
    public class RK_ActionToolManager : MonoBehaviour
    {

        public float rollAnimTime = 2.0f;
        public float rollAnimTimeAfter = 3.0f;
        public float deltaRotX = 2.0f;
        public float deltaRotY = 3.0f;
        public float deltaRotZ = 4.0f;
                
        public GameObject _ActionAttack;
        public GameObject _ActionMove;
        public GameObject _ActionOccupacy;            
        public GameObject _AssetToUse;
        public GameObject _TerritoryFrom;
        public GameObject _TerritoryTo; 
        
        public GameObject _Dices;        
        public GameObject[] _DicesToAttackBack;
        public GameObject[] _DicesToDefendBack;
        public GameObject[] _DicesToAttack;
        public GameObject[] _DicesToDefend;
        
        private int _TotAssetToAttack = 0;
        private int _TotAssetToDefence = 0;

        /// <summary>
        /// Three result slots per side, indexed by die. Unused slots hold 0, so after a descending
        /// sort they fall to the end and are never compared.
        /// </summary>
        List<int> StrikerkDicesRes;
        List<int> DefenderkDicesRes;                        
        protected bool rolling = false;
        /// <summary>
        /// The attack dice's starting local scale, restored before each attack so dice enlarged as
        /// winners in an earlier roll shrink back.
        /// </summary>
        private float DiceBaseScale = 1.0f;
        // Use this for initialization
        void Start()
        {
            // Both lists get exactly three slots, and ManageAttackAfter indexes them by asset
            // count. That count must therefore be at most 3 there.
            StrikerkDicesRes    = new List<int>();
            DefenderkDicesRes   = new List<int>();
            for (int i = 0; i < 3; i++)
            {
                StrikerkDicesRes.Add(0);
                DefenderkDicesRes.Add(0);
            }
            _TotAssetToAttack = 0;
            _TotAssetToDefence = 0;

            for (int i = 0; i < _DicesToAttack.Length; i++)
            {
                // Each die starts at a random orientation, so the spin begins from a different
                // pose for every die.
                _DicesToAttack[i].transform.Rotate(new Vector3(UnityEngine.Random.value*360.0f, UnityEngine.Random.value * 360.0f, UnityEngine.Random.value * 360.0f));
            }

            for (int i = 0; i < _DicesToDefend.Length; i++)
            {
                _DicesToDefend[i].transform.Rotate(new Vector3(UnityEngine.Random.value * 360.0f, UnityEngine.Random.value * 360.0f, UnityEngine.Random.value * 360.0f));
            }

            // Requires at least one attack die to be assigned. The scale is read here, before any
            // die can have been enlarged.
            DiceBaseScale = _DicesToAttack[0].transform.localScale.x;

            _Dices.SetActive(false);
            
        }

        // Update is called once per frame
        void Update()
        {

            // Rebuilt every frame from the current player's action rather than from events, so the
            // HUD follows any change made elsewhere, including by sync actions.
            if (RK_GameManager.Instance.GameMatch.GetCurrentPlayer().ActiveAction.IsActive)
            {
                switch (RK_GameManager.Instance.GameMatch.GetCurrentPlayer().ActiveAction.ActionType)
                {
                    // Attack, Move and Occupy each show only their own panel, and Unknown hides
                    // all three.
                    case RK_ACTION_TYPE.Attack:
                        _ActionAttack.SetActive(true);
                        _ActionMove.SetActive(false);
                        _ActionOccupacy.SetActive(false);
                        break;
                    case RK_ACTION_TYPE.Move:
                        _ActionAttack.SetActive(false);
                        _ActionMove.SetActive(true);
                        _ActionOccupacy.SetActive(false);
                        break;
                    case RK_ACTION_TYPE.Occupy:
                        _ActionAttack.SetActive(false);
                        _ActionMove.SetActive(false);
                        _ActionOccupacy.SetActive(true);
                        break;
                    case RK_ACTION_TYPE.Unknown:
                        _ActionAttack.SetActive(false);
                        _ActionMove.SetActive(false);
                        _ActionOccupacy.SetActive(false);
                        break;
                    
                }
                // A side of the action that has no territory yet is shown as "-".
                if(RK_GameManager.Instance.GameMatch.GetCurrentPlayer().ActiveAction.TerritoryFrom != null)
                    _TerritoryFrom.GetComponent<Text>().text = RK_GameManager.Instance.GameMatch.GetCurrentPlayer().ActiveAction.TerritoryFrom.Name;
                else
                    _TerritoryFrom.GetComponent<Text>().text = "-";

                if (RK_GameManager.Instance.GameMatch.GetCurrentPlayer().ActiveAction.TerritoryTo != null)
                    _TerritoryTo.GetComponent<Text>().text = RK_GameManager.Instance.GameMatch.GetCurrentPlayer().ActiveAction.TerritoryTo.Name;
                else
                    _TerritoryTo.GetComponent<Text>().text = "-";
                
                _AssetToUse.GetComponent<Text>().text = RK_GameManager.Instance.GameMatch.GetCurrentPlayer().ActiveAction.AssetsToUse.ToString();
            }
            else
            {
                // With no active action, every panel is hidden and all three labels read "-".
                _ActionAttack.SetActive(false);
                _ActionMove.SetActive(false);
                _ActionOccupacy.SetActive(false);

                _TerritoryFrom.GetComponent<Text>().text = "-";
                _TerritoryTo.GetComponent<Text>().text = "-";
                _AssetToUse.GetComponent<Text>().text = "-";
            }

            // Runs every frame but only turns the dice while `rolling` is true.
            UpdateDicesAnimation();
        }

        public void OnMinusClick()
        {
            // Every button handler returns at once when RK_Multiplayer.CanDo(false) refuses,
            // before any sound plays or the action changes.
            if (!RK_Multiplayer.Instance.CanDo(false))
                return;
            RK_SoundManager.Instance.Play(RK_SOUNDS._21_PressButton);
            RK_GameManager.Instance.GameMatch.GetCurrentPlayer().ActiveAction.DecAssetsToUse(true);

        }
        public void OnPlusClick()
        {
            if (!RK_Multiplayer.Instance.CanDo(false))
                return;
            RK_SoundManager.Instance.Play(RK_SOUNDS._21_PressButton);
            RK_GameManager.Instance.GameMatch.GetCurrentPlayer().ActiveAction.IncAssetsToUse(true);
        }
        public void OnRemoveClick()
        {
            if (!RK_Multiplayer.Instance.CanDo(false))
                return;
            RK_SoundManager.Instance.Play(RK_SOUNDS._12_FailedAction);
            RK_GameManager.Instance.GameMatch.GetCurrentPlayer().RemoveAction(true);
        }

        public void OnApplyClick()
        {
            if (!RK_Multiplayer.Instance.CanDo(false))
                return;
            switch (RK_GameManager.Instance.GameMatch.GetCurrentPlayer().ActiveAction.ActionType)
            {
                case RK_ACTION_TYPE.Occupy:
                    RK_GameManager.Instance.GameMatch.GetCurrentPlayer().ApplyAction(true);
                    RK_SoundManager.Instance.Play(RK_SOUNDS._09_ActionOccupancyEnabled);
                    break;
                case RK_ACTION_TYPE.Move:                    
                    RK_GameManager.Instance.GameMatch.GetCurrentPlayer().ApplyAction(true);
                    RK_SoundManager.Instance.Play(RK_SOUNDS._08_ActionMovingEnabled);
                    break;
                // The attack is split in two: the dice spin for rollAnimTime, and only then are
                // results rolled and applied. While they spin, Apply starts no second attack.
                case RK_ACTION_TYPE.Attack:
                    // `rolling` stays true from ManageAttackBefore until ManageAttackAfter
                    // resolves, so a second click in that window does nothing.
                    if (rolling)
                        break;
                    ManageAttackBefore(true);
                    // The coroutine waits rollAnimTime seconds, 2 by default, while Update spins
                    // the dice, and only then computes the result.
                    StartCoroutine(ManageAttackAfter(true, null, rollAnimTime));
                    break;
            }
        }

        /// <summary>
        /// Prepares the visible dice for an attack. With SynchClients it also queues an
        /// RK_SA_MANAGEATTACKBEFORE action so the other clients can show the same step.
        /// </summary>
        public void ManageAttackBefore(bool SynchClients)
        {
            RK_Action activeAction      = RK_GameManager.Instance.GameMatch.GetCurrentPlayer().ActiveAction;
            RK_Territory TerFrom        = activeAction.TerritoryFrom;
            RK_Player PlayerFrom        = RK_GameManager.Instance.GameMatch.GetPlayerByID(TerFrom.ParentID);
            int totAssetToAttack        = activeAction.AssetsToUse;

            RK_Territory TerTo          = activeAction.TerritoryTo;
            RK_Player PlayerTo          = RK_GameManager.Instance.GameMatch.GetPlayerByID(TerTo.ParentID);
            int totAssetToDefend        = PlayerTo.GetAssetsByTerritory(TerTo.ID);
            // The defender uses at most three dice: a territory holding 5 assets defends with 3,
            // one holding 2 defends with 2.
            totAssetToDefend            = (totAssetToDefend > 3 ? 3 : totAssetToDefend);

            _TotAssetToAttack           = totAssetToAttack;
            _TotAssetToDefence          = totAssetToDefend;

            for (int i = 0; i < _DicesToAttack.Length; i++)
            {
                _DicesToAttack[i].transform.localScale = new Vector3(DiceBaseScale , DiceBaseScale , DiceBaseScale );
                // Only the first N dice and their backs stay active, where N is the asset count.
                // For example, 2 attacking assets show dice 0 and 1 and hide die 2.
                _DicesToAttack[i].SetActive(i < _TotAssetToAttack);
                _DicesToAttackBack[i].SetActive(i < _TotAssetToAttack);
            }
            
            for (int i = 0; i < _DicesToDefend.Length; i++)
            {
                _DicesToDefend[i].transform.localScale = new Vector3(DiceBaseScale, DiceBaseScale, DiceBaseScale);
                _DicesToDefend[i].SetActive(i < _TotAssetToDefence);
                _DicesToDefendBack[i].SetActive(i < _TotAssetToDefence);
            }

            _Dices.SetActive(true);         
            rolling = true;
            RK_SoundManager.Instance.Play(RK_SOUNDS._23_RollingDices);

            if (SynchClients)
            {
                RK_SynchAction SynchAction = new RK_SynchAction();
                SynchAction.SynchActionID = RK_SYNCHACTION_ID.RK_SA_MANAGEATTACKBEFORE;
                RK_SynchActionsDispatcher.Instance.AddSynchActionToSend(SynchAction);
            }
        }

        /// <summary>
        /// Replays an attack result that came from another client. It copies the received action
        /// and starts ManageAttackAfter with no wait and with SynchClients false, so the dice
        /// values come from the copy and nothing is sent again.
        /// </summary>
        public void SynchManageAttackAfter(bool SynchClients, RK_SynchAction ActionToManage)
        {
            RK_SynchAction SynchAction = new RK_SynchAction(ActionToManage);
            StartCoroutine(ManageAttackAfter(false, SynchAction, 0.0f));
        }

        /// <summary>
        /// Resolves the attack after currRollTime seconds. The territories and counts are read
        /// again from the current action at that moment, not taken from ManageAttackBefore.
        /// </summary>
        IEnumerator ManageAttackAfter(bool SynchClients, RK_SynchAction ActionToManage, float currRollTime)
        {
            yield return new WaitForSeconds(currRollTime);

            
            RK_Action activeAction      = RK_GameManager.Instance.GameMatch.GetCurrentPlayer().ActiveAction;
            RK_Territory TerFrom        = activeAction.TerritoryFrom;
            RK_Player PlayerFrom        = RK_GameManager.Instance.GameMatch.GetPlayerByID(TerFrom.ParentID);
            int totAssetToAttack        = activeAction.AssetsToUse;

            RK_Territory TerTo          = activeAction.TerritoryTo;
            RK_Player PlayerTo          = RK_GameManager.Instance.GameMatch.GetPlayerByID(TerTo.ParentID);
            int totAssetToDefend        = PlayerTo.GetAssetsByTerritory(TerTo.ID);
            int totalAssetsBeforeStrike = totAssetToDefend;
            totAssetToDefend            = (totAssetToDefend > 3 ? 3 : totAssetToDefend);

            // clear results of previous rolls
            for (int i = 0; i < 3; i++)
            {
                // Slots left at 0 are needed so that the sort below pushes unused dice to the end.
                StrikerkDicesRes[i] = 0;
                DefenderkDicesRes[i] = 0;
            }

            // first of all dices are random not previously rolled {*****hackable*****}
            if (SynchClients)
            {
                for (int i = 0; i < totAssetToAttack; i++)
                    StrikerkDicesRes[i] = UnityEngine.Random.Range(1, 7);
                for (int i = 0; i < totAssetToDefend; i++)
                    DefenderkDicesRes[i] = UnityEngine.Random.Range(1, 7);
            }
            else
            {
                for (int i = 0; i < totAssetToAttack; i++)
                    StrikerkDicesRes[i] = ActionToManage.GetStrikerkDicesRes(i);
                for (int i = 0; i < totAssetToDefend; i++)
                    DefenderkDicesRes[i] = ActionToManage.GetDefenderkDicesRes(i);
            }

            

            // order them to compare
            StrikerkDicesRes.Sort();
            // Sort followed by Reverse gives descending order, so the highest die of each side is
            // compared first. For example, striker rolls [3,5,0] become [5,3,0].
            StrikerkDicesRes.Reverse();
            DefenderkDicesRes.Sort();
            DefenderkDicesRes.Reverse();

            // number of comparison
            int totComparison = (totAssetToAttack < totAssetToDefend ? totAssetToAttack : totAssetToDefend);
            activeAction.AttackResults.Clear();

            // matching
            int winsAttack = 0;
            for(int i = 0; i < totComparison;i++)
            {
                // striker wins
                if (StrikerkDicesRes[i] > DefenderkDicesRes[i])
                {
                    winsAttack++;
                    activeAction.AttackResults.Add(1);
                }
                else
                    activeAction.AttackResults.Add(0);
            }

            // Each compared pair that the striker does not win costs the striker one asset. Each
            // pair the striker wins costs the defender one.
            int lostAttack = totComparison - winsAttack;
            string debugPrint = "Dices: Striker ";
            for (int i = 0; i < StrikerkDicesRes.Count; i++)
                debugPrint = debugPrint + " " + StrikerkDicesRes[i].ToString();
            debugPrint = debugPrint + " Defender ";
            for (int i = 0; i < DefenderkDicesRes.Count; i++)
                debugPrint = debugPrint + " " + DefenderkDicesRes[i].ToString();
            debugPrint = debugPrint + " Winners ";
            for (int i = 0; i < activeAction.AttackResults.Count; i++)
                debugPrint = debugPrint + " " + activeAction.AttackResults[i].ToString();
            Debug.Log(debugPrint);

            for (int i = 0; i < _DicesToAttack.Length; i++)
            {
                // Dice beyond the compared pairs are shown as not winning. A slot still at 0
                // matches no face in SetDiceFinalPos, so that hidden die keeps its pose.
                if (i < activeAction.AttackResults.Count) 
                {
                    SetDiceFinalPos(_DicesToAttack[i], StrikerkDicesRes[i], activeAction.AttackResults[i]);
                }
                else
                {
                    SetDiceFinalPos(_DicesToAttack[i], StrikerkDicesRes[i], 0);
                }
            }
            for (int i = 0; i < _DicesToDefend.Length; i++)
            {
                if (i < activeAction.AttackResults.Count)
                {
                    // The defender's flag is the inverse of the striker's result for the same
                    // pair, so exactly one die of each compared pair is enlarged.
                    SetDiceFinalPos(_DicesToDefend[i], DefenderkDicesRes[i], (activeAction.AttackResults[i] == 1 ? 0 : 1));
                }
                else
                {
                    SetDiceFinalPos(_DicesToDefend[i], DefenderkDicesRes[i], 0);
                }
            }

            // The final faces are already set. Clearing `rolling` stops UpdateDicesAnimation from
            // turning the dice away from them.
            rolling = false;
            RK_SoundManager.Instance.StopPlay(RK_SOUNDS._23_RollingDices);
            PlayerFrom.AddAssetToTerritory(TerFrom, -lostAttack, false);
            PlayerTo.AddAssetToTerritory(TerTo, -winsAttack, false);
            Debug.Log("Striker loses "+lostAttack.ToString()+ " Defender loses " + winsAttack.ToString());
            int AssetsLeft = totAssetToAttack - lostAttack;
            // AssetsLeft ends up as the attacking territory's count after the loss has been
            // applied. The Lost-or-Tie choice below uses this value.
            AssetsLeft = PlayerFrom.GetAssetsByTerritory(TerFrom.ID);

            // manage conditions:            

            // while striker has won:
            if (PlayerTo.GetAssetsByTerritory(TerTo.ID) <= 0)
            {
                activeAction.ActionResult = RK_ACTION_RESULT.Won;
                // set the new ownership
                TerTo.ParentID = PlayerFrom.ID;
                // end the equals dices loose, move possible dices from From to To
                int difference = (activeAction.AssetsToUse - lostAttack);
                PlayerFrom.AddAssetToTerritory(activeAction.TerritoryFrom, -difference, false);
                PlayerFrom.AddAssetToTerritory(activeAction.TerritoryTo, difference, false);
                // end reassign material exchange of from not to the To player
                if (PlayerFrom.GetAssetsByTerritory(activeAction.TerritoryFrom.ID) <= 0)
                    Debug.Log("Striker has lost the striking territory");
                PlayerFrom.AddMaterialByTerritory(activeAction.TerritoryTo.ID,false);
            }
            // while defender has won
            else
            {
                // When the defender holds out, the result is Lost if the attacking territory is
                // left empty and Tie otherwise.
                if (AssetsLeft <= 0)
                {
                    activeAction.ActionResult = RK_ACTION_RESULT.Lost;
                    
                }
                else
                {
                    activeAction.ActionResult = RK_ACTION_RESULT.Tie;
                }
            }

            RK_ACTION_RESULT result = RK_ACTION_RESULT.Unknown;
            // The sound is chosen from the value ApplyAction returns, not from the ActionResult
            // set just above.
            result = RK_GameManager.Instance.GameMatch.GetCurrentPlayer().ApplyAction(false);

            if (result == RK_ACTION_RESULT.Won)
            {
                RK_SoundManager.Instance.Play(RK_SOUNDS._09_ActionOccupancyEnabled);
            }
            else if (result == RK_ACTION_RESULT.Lost)
            {
                RK_SoundManager.Instance.Play(RK_SOUNDS._20_TerritoryLost);
            }
            else
            {
                RK_SoundManager.Instance.Play(RK_SOUNDS._12_FailedAction);
            }

            // Sent before the dice wait, so that nothing this client does meanwhile reaches the
            // others first.
            if (SynchClients)
            {
                RK_SynchAction SynchAction = new RK_SynchAction();
                SynchAction.SynchActionID = RK_SYNCHACTION_ID.RK_SA_MANAGEATTACKAFTER;
                // All three slots are sent, zeros included, already in descending order. Receivers
                // sort them again, which leaves that order unchanged.
                for (int i = 0; i < 3; i++)
                {
                    SynchAction.SetStrikerkDicesRes(i, StrikerkDicesRes[i]);
                    SynchAction.SetDefenderkDicesRes(i, DefenderkDicesRes[i]);
                }
                
                RK_SynchActionsDispatcher.Instance.AddSynchActionToSend(SynchAction);
            }

            //remove weird dices.
            yield return new WaitForSeconds(rollAnimTimeAfter);
            _Dices.SetActive(false);

            // remove player if stranglehold if on and player has no more ownership
            if (RK_GameManager.Instance.GameMatch.GameMatchStatus.MonopolyStranglehold)
            {
                if (PlayerFrom.GetOwnTerritoriesNumber() <= 0)
                {
                    RK_GameManager.Instance.GameMatch.RemovePlayerFromMap(PlayerFrom.ID, false);
                    RK_GameManager.Instance.GameMatch.GameMatchStatus.ForceNextTurn(false);
                }
                if (PlayerTo.GetOwnTerritoriesNumber() <= 0)
                {
                    RK_GameManager.Instance.GameMatch.RemovePlayerFromMap(PlayerTo.ID, false);
                    RK_GameManager.Instance.GameMatch.GameMatchStatus.ForceNextTurn(false);
                }
            }
        }


        /// <summary>
        /// Called from Update each frame. It adds the same fixed rotation step to every die,
        /// including hidden ones, so the spin speed depends on frame rate.
        /// </summary>
        public void UpdateDicesAnimation()
        {
            if (rolling)
            {
                for (int i = 0; i < _DicesToAttack.Length; i++)
                {
                    _DicesToAttack[i].transform.Rotate(new Vector3(deltaRotX, deltaRotY, deltaRotZ));
                }
                for (int i = 0; i < _DicesToDefend.Length; i++)
                {
                    _DicesToDefend[i].transform.Rotate(new Vector3(deltaRotX, deltaRotY, deltaRotZ));
                }
            }
        }

        /// <summary>
        /// Turns a die so the face for `res` (1–6) shows, using a fixed rotation per value. When
        /// `won` is 1 it scales the die to 1.5 times DiceBaseScale, for example 1.0 becomes 1.5.
        /// Any other value of `res`, such as 0, changes neither rotation nor scale.
        /// </summary>
        private void SetDiceFinalPos(GameObject dice, int res, int won)
        {
            float biggiorno = DiceBaseScale * 1.5f;
            switch (res)
            {
                case 1:
                    dice.transform.rotation = Quaternion.Euler(180, 0, 0);
                    if (won == 1)
                    {
                        dice.transform.localScale = new Vector3(biggiorno, biggiorno, biggiorno);
                    }
                    break;
                case 2:
                    dice.transform.rotation = Quaternion.Euler(90, 0, 0);
                    if (won == 1)
                    {
                        dice.transform.localScale = new Vector3(biggiorno, biggiorno, biggiorno);
                    }
                    break;
                case 3:
                    dice.transform.rotation = Quaternion.Euler(90,0,90);
                    if (won == 1)
                    {
                        dice.transform.localScale = new Vector3(biggiorno, biggiorno, biggiorno);
                    }
                    break;
                case 4:
                    dice.transform.rotation = Quaternion.Euler(0,90,0);
                    if (won == 1)
                    {
                        dice.transform.localScale = new Vector3(biggiorno, biggiorno, biggiorno);
                    }
                    break;
                case 5:
                    dice.transform.rotation = Quaternion.Euler(90,180, 0);
                    if (won == 1)
                    {
                        dice.transform.localScale = new Vector3(biggiorno, biggiorno, biggiorno);
                    }
                    break;
                case 6:
                    dice.transform.rotation = Quaternion.Euler(0, 0, 0);
                    if (won == 1)
                    {
                        dice.transform.localScale = new Vector3(biggiorno, biggiorno, biggiorno);
                    }
                    break;
            }
        }
    }
}
