/*
 * Runs the in-game UI as a state machine. SetState shows and hides the panels for each State, sets
 * Time.timeScale for pause, buy and attack, records the state it leaves, and raises EnterState for
 * listeners. Back requests come from Escape in Update or from a button through ClickBackState.
 * BackState then picks a move based on the current state, closing an open top-menu dialog first
 * where one applies. The wasSightActive field carries the sight panel's visibility from the states
 * that hide it back to GamePlayState, and the Flash helpers show a black backdrop or a fading
 * white flash.
 */
using System;
using UnityEngine;

public class GameInUIManager : SingletonUnity<GameInUIManager>
{
	public enum State
	{
		GamePreViewState,
		GamePlayState,
		GamePauseState,
		GamePreOverState,
		GameHelpOverState,
		GameAttackState,
		GameOverState,
		GameBuyState,
		GameLastShowState
	}

	public GameObject PlayPanel;

	public GameObject EndPanel;

	public GameObject PreviewPanel;

	public GameObject PausePanel;

	public GameObject SightPanel;

	public GameObject AttackPanel;

	public GameObject Background;

	public GameObject BuyPanel;

	public GameObject PreOverPanel;

	public GameObject HelpOverPanel;

	public GameObject Container;

	/// <summary>
	/// SetState raises this after switching panels for every state except GameLastShowState. It may
	/// be null, which InternalEnterState checks before calling it.
	/// </summary>
	public Action<State> EnterState;

	public Animal AttackAnimal;

	public int BuyType;

	public bool IsHelpUI;

	/// <summary>
	/// Pause, attack and buy capture this before hiding the sight panel, and GamePlayState restores
	/// it. It starts false, so entering play before any of those states leaves the sight panel
	/// hidden.
	/// </summary>
	private bool wasSightActive;

	private State currentState;

	/// <summary>
	/// Overwritten on every SetState, even when the new state equals the current one. ReturnPause
	/// uses it to go back one step.
	/// </summary>
	private State previousState;

	public GameObject Flash;

	/// <summary>
	/// SetClickEnable clears this, after which BackState ignores every back request. Nothing in
	/// this class sets it true again.
	/// </summary>
	private bool clickEnabled = true;

	public State CurrentState
	{
		get
		{
			return currentState;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		// Every child of Container starts hidden, along with the listed panels, so only states
		// entered later make things visible.
		for (int i = 0; i < Container.transform.childCount; i++)
		{
			Container.transform.GetChild(i).gameObject.SetActive(false);
		}
		NGUITools.SetActive(PlayPanel, false);
		NGUITools.SetActive(EndPanel, false);
		NGUITools.SetActive(PausePanel, false);
		NGUITools.SetActive(SightPanel, false);
		NGUITools.SetActive(BuyPanel, false);
		NGUITools.SetActive(Background, false);
		NGUITools.SetActive(PreOverPanel, false);
		NGUITools.SetActive(AttackPanel, false);
		NGUITools.SetActive(HelpOverPanel, false);
	}

	/// <summary>
	/// Preview, attack, help-over and last-show have no branch here, so back input does nothing in
	/// those states.
	/// </summary>
	public void BackState(bool fromButton)
	{
		if (!clickEnabled)
		{
			return;
		}
		if (currentState == State.GamePlayState)
		{
			// IsHelpUI blocks the back key from pausing during play and from leaving the game-over
			// screen.
			if (!IsHelpUI)
			{
				SetState(State.GamePauseState);
			}
		}
		else if (currentState == State.GamePauseState)
		{
			// When NoDialogOpen is false a top-menu dialog is taken to be open; the back key only
			// closes it and leaves the state unchanged.
			if (!SingletonUnity<UITopMenu>.Instance.NoDialogOpen)
			{
				SingletonUnity<UITopMenu>.Instance.CloseDialog();
				return;
			}
			// Pausing set timeScale to 0, so resuming must put it back to 1 before play continues.
			SingletonDontDestoryUnity<GameManger>.Instance.DisableFeatureView();
			Time.timeScale = 1f;
			SetState(State.GamePlayState);
		}
		else if (currentState == State.GameOverState)
		{
			if (!IsHelpUI)
			{
				if (!SingletonUnity<UITopMenu>.Instance.NoDialogOpen)
				{
					SingletonUnity<UITopMenu>.Instance.CloseDialog();
					return;
				}
				Time.timeScale = 1f;
				SingletonDontDestoryUnity<GameManger>.Instance.ExitGamein();
			}
		}
		else if (currentState == State.GameBuyState)
		{
			if (!SingletonUnity<UITopMenu>.Instance.NoDialogOpen)
			{
				SingletonUnity<UITopMenu>.Instance.CloseDialog();
				return;
			}
			// Buy froze time in the same way pause does, so it is restored before returning to
			// play.
			Time.timeScale = 1f;
			SetState(State.GamePlayState);
		}
		else if (currentState == State.GamePreOverState && SingletonUnity<UITopMenu>.Instance.IsBuyCoinDialogOnTop)
		{
			SingletonUnity<UITopMenu>.Instance.CloseDialog();
		}
	}

	/// <summary>
	/// The button entry point; it passes true, while the Escape key in Update passes false.
	/// </summary>
	public void ClickBackState()
	{
		BackState(true);
	}

	private void FlashFinish()
	{
		NGUITools.SetActive(Flash, false);
	}

	public void GameInPauseExit()
	{
		// The counter goes up on each exit from the pause menu, before time is restored and the
		// level is left.
		PlayerDataManager.CounterShootNum++;
		Time.timeScale = 1f;
		SingletonDontDestoryUnity<GameManger>.Instance.ExitGamein();
	}

	private void InternalEnterState(State state)
	{
		if (EnterState != null)
		{
			EnterState(state);
		}
	}

	protected override void OnDestroy()
	{
		// Drops the delegate's listeners and the animal reference so this singleton no longer
		// holds them after destruction.
		EnterState = null;
		AttackAnimal = null;
		base.OnDestroy();
	}

	/// <summary>
	/// Example: from play, SetState(GamePauseState) stores GamePlayState as previous, so
	/// ReturnPause goes back to play. If previousState was GamePauseState, SetState sets timeScale
	/// to 0 again right after this line.
	/// </summary>
	public void ReturnPause()
	{
		Time.timeScale = 1f;
		SetState(previousState);
	}

	public void SendGameInSightMessage(string methodName)
	{
		if (SightPanel != null)
		{
			// DontRequireReceiver means no error is raised when no component on the panel has the
			// method.
			SightPanel.SendMessage(methodName, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void SendGameInUIMessage(string methodName)
	{
		if (PlayPanel != null)
		{
			PlayPanel.SendMessage(methodName, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void SetBkGameObject(bool show)
	{
		if (show)
		{
			// The colour is forced to black only when showing; hiding leaves whatever colour was
			// last set.
			Flash.GetComponent<UISprite>().color = Color.black;
		}
		NGUITools.SetActive(Flash, show);
	}

	public void SetClickEnable()
	{
		if (UICamera.current != null)
		{
			// A mask of 0 lets the UI camera's raycasts hit no layers, so no widget gets events.
			UICamera.current.eventReceiverMask = 0;
		}
		clickEnabled = false;
	}

	public void SetFlashObject()
	{
		UISprite sprite = Flash.GetComponent<UISprite>();
		sprite.color = Color.white;
		// Starting at alpha 0 lets the tween fade the flash from invisible. FlashFinish hides the
		// object when the tween ends.
		sprite.alpha = 0f;
		NGUITools.SetActive(Flash, true);
		UITweener tweener = Flash.GetComponent<UITweener>();
		if (tweener != null)
		{
			tweener.ResetToBeginning();
			tweener.PlayForward();
			EventDelegate.Add(tweener.onFinished, FlashFinish);
		}
	}

	public void SetState(State state)
	{
		switch (state)
		{
		case State.GamePreViewState:
			NGUITools.SetActive(PreviewPanel, true);
			NGUITools.SetActive(Background, false);
			InternalEnterState(state);
			break;
		case State.GamePlayState:
			NGUITools.SetActive(PausePanel, false);
			NGUITools.SetActive(PreviewPanel, false);
			NGUITools.SetActive(PlayPanel, true);
			NGUITools.SetActive(SightPanel, wasSightActive);
			NGUITools.SetActive(Background, false);
			NGUITools.SetActive(AttackPanel, false);
			NGUITools.SetActive(BuyPanel, false);
			InternalEnterState(state);
			break;
		case State.GamePauseState:
			Time.timeScale = 0f;
			// Read before the sight panel is hidden below; reading it afterwards would always give
			// false.
			wasSightActive = SightPanel.active;
			NGUITools.SetActive(PlayPanel, false);
			NGUITools.SetActive(SightPanel, false);
			NGUITools.SetActive(PausePanel, true);
			NGUITools.SetActive(Background, true);
			InternalEnterState(state);
			break;
		case State.GamePreOverState:
			NGUITools.SetActive(PreOverPanel, true);
			NGUITools.SetActive(PlayPanel, false);
			NGUITools.SetActive(SightPanel, false);
			NGUITools.SetActive(PausePanel, false);
			NGUITools.SetActive(Background, true);
			InternalEnterState(state);
			break;
		case State.GameHelpOverState:
			NGUITools.SetActive(HelpOverPanel, true);
			NGUITools.SetActive(PreOverPanel, false);
			NGUITools.SetActive(PlayPanel, false);
			NGUITools.SetActive(SightPanel, false);
			NGUITools.SetActive(PausePanel, false);
			NGUITools.SetActive(Background, true);
			InternalEnterState(state);
			break;
		case State.GameAttackState:
			// Unlike pause and buy, the attack state runs at normal speed.
			Time.timeScale = 1f;
			wasSightActive = SightPanel.active;
			NGUITools.SetActive(PlayPanel, false);
			NGUITools.SetActive(SightPanel, false);
			NGUITools.SetActive(PausePanel, false);
			NGUITools.SetActive(AttackPanel, true);
			NGUITools.SetActive(Background, false);
			InternalEnterState(state);
			break;
		case State.GameOverState:
			// At game over a trial weapon is taken back: the current weapon is reset if it is the
			// trial one, and the trial flag cleared before the level UI is torn down.
			if (TryData.GetIsTrying())
			{
				// If the weapon in use is the trial one, the saved current weapon is set to a
				// fixed default key.
				if (PlayerDataManager.GetCurrentUseWeapon() == PlayerPrefs.GetString("CurrentTry"))
					PlayerPrefs.SetString("current_use_weapon_", "Rifile_1_A");
				TryData.SetIsTrying(false);
			}
			if (PlayerPrefs.HasKey("CurrentTry"))
			{
				// This runs whether or not a trial is active. Deleting the key means the reset
				// happens only once per stored trial.
				PlayerDataManager.SaveWeaponState(PlayerPrefs.GetString("CurrentTry"), 0L);
				PlayerPrefs.DeleteKey("CurrentTry");
			}
			Debug.Log("枪没了");
			NGUITools.SetActive(PlayPanel, false);
			NGUITools.SetActive(AttackPanel, false);
			NGUITools.SetActive(EndPanel, true);
			NGUITools.SetActive(Background, true);
			InternalEnterState(state);
			break;
		case State.GameBuyState:
			Time.timeScale = 0f;
			wasSightActive = SightPanel.active;
			NGUITools.SetActive(PlayPanel, false);
			NGUITools.SetActive(SightPanel, false);
			NGUITools.SetActive(PausePanel, false);
			NGUITools.SetActive(Background, true);
			NGUITools.SetActive(BuyPanel, true);
			InternalEnterState(state);
			break;
		// GameLastShowState hides the main and sight panels but does not raise EnterState.
		case State.GameLastShowState:
			NGUITools.SetActive(PlayPanel, false);
			NGUITools.SetActive(SightPanel, false);
			break;
		}
		// This runs after the switch for every state, including GameLastShowState.
		previousState = currentState;
		currentState = state;
	}

	private void Start()
	{
		// Depends on GameManger's LevelManager already holding the current level data when this
		// object starts.
		LevelData levelData = SingletonDontDestoryUnity<GameManger>.Instance.LevelManager.CurrentLevelData;
		SingletonDontDestoryUnity<AudioManager>.Instance.PlayMusicClock(levelData.audioName, 1f, 1f, 2f, 16f);
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			BackState(false);
		}
	}
}
