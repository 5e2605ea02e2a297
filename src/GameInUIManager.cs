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

	public GameObject gameObject_0;

	public GameObject gameObject_1;

	public GameObject gameObject_2;

	public GameObject gameObject_3;

	public GameObject gameObject_4;

	public GameObject gameObject_5;

	public GameObject gameObject_6;

	public GameObject gameObject_7;

	public GameObject gameObject_8;

	public GameObject gameObject_9;

	public GameObject gameObject_10;

	public Action<State> action_0;

	public Animal animal_0;

	public int int_0;

	public bool bool_1;

	private bool wasSightActive;

	private State currentState;

	private State previousState;

	public GameObject gameObject_11;

	private bool clickEnabled = true;

	public State State_0
	{
		get
		{
			return currentState;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		// Every child of gameObject_10 starts hidden, along with the listed panels, so only states
		// entered later make things visible.
		for (int i = 0; i < gameObject_10.transform.childCount; i++)
		{
			gameObject_10.transform.GetChild(i).gameObject.SetActive(false);
		}
		NGUITools.SetActive(gameObject_0, false);
		NGUITools.SetActive(gameObject_1, false);
		NGUITools.SetActive(gameObject_3, false);
		NGUITools.SetActive(gameObject_4, false);
		NGUITools.SetActive(gameObject_7, false);
		NGUITools.SetActive(gameObject_6, false);
		NGUITools.SetActive(gameObject_8, false);
		NGUITools.SetActive(gameObject_5, false);
		NGUITools.SetActive(gameObject_9, false);
	}

	public void BackState(bool bool_3)
	{
		// Once SetClickEnable has run, both the back key and ClickBackState are ignored for the
		// rest of this object's life; nothing shown sets clickEnabled back to true.
		if (!clickEnabled)
		{
			return;
		}
		if (currentState == State.GamePlayState)
		{
			// bool_1 blocks the back key from pausing during play and from leaving the game-over
			// screen.
			if (!bool_1)
			{
				SetState(State.GamePauseState);
			}
		}
		else if (currentState == State.GamePauseState)
		{
			// When Boolean_1 is false a top-menu dialog is taken to be open; the back key only
			// closes it and leaves the state unchanged.
			if (!SingletonUnity<UITopMenu>.Instance.Boolean_1)
			{
				SingletonUnity<UITopMenu>.Instance.CloseDialog();
				return;
			}
			SingletonDontDestoryUnity<GameManger>.Instance.DisableFeatureView();
			// Time must be restored before returning to play, because GamePlayState itself does
			// not reset timeScale.
			Time.timeScale = 1f;
			SetState(State.GamePlayState);
		}
		else if (currentState == State.GameOverState)
		{
			if (!bool_1)
			{
				if (!SingletonUnity<UITopMenu>.Instance.Boolean_1)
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
			if (!SingletonUnity<UITopMenu>.Instance.Boolean_1)
			{
				SingletonUnity<UITopMenu>.Instance.CloseDialog();
				return;
			}
			Time.timeScale = 1f;
			SetState(State.GamePlayState);
		}
		else if (currentState == State.GamePreOverState && SingletonUnity<UITopMenu>.Instance.Boolean_2)
		{
			SingletonUnity<UITopMenu>.Instance.CloseDialog();
		}
	}

	public void ClickBackState()
	{
		BackState(true);
	}

	private void FlashFinish()
	{
		NGUITools.SetActive(gameObject_11, false);
	}

	public void GameInPauseExit()
	{
		// Counts exits made from the pause menu before leaving the level.
		PlayerDataManager.CounterShootNum++;
		Time.timeScale = 1f;
		SingletonDontDestoryUnity<GameManger>.Instance.ExitGamein();
	}

	private void InternalEnterState(State state)
	{
		if (action_0 != null)
		{
			action_0(state);
		}
	}

	protected override void OnDestroy()
	{
		// Handlers and references are cleared before the singleton base is torn down.
		action_0 = null;
		animal_0 = null;
		base.OnDestroy();
	}

	public void ReturnPause()
	{
		Time.timeScale = 1f;
		SetState(previousState);
	}

	public void SendGameInSightMessage(string string_0)
	{
		if (gameObject_4 != null)
		{
			gameObject_4.SendMessage(string_0, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void SendGameInUIMessage(string string_0)
	{
		if (gameObject_0 != null)
		{
			gameObject_0.SendMessage(string_0, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void SetBkGameObject(bool bool_3)
	{
		if (bool_3)
		{
			gameObject_11.GetComponent<UISprite>().color = Color.black;
		}
		NGUITools.SetActive(gameObject_11, bool_3);
	}

	public void SetClickEnable()
	{
		if (UICamera.current != null)
		{
			// Setting the event mask to zero makes the current UI camera stop delivering input
			// events to every layer.
			UICamera.current.eventReceiverMask = 0;
		}
		clickEnabled = false;
	}

	public void SetFlashObject()
	{
		UISprite component = gameObject_11.GetComponent<UISprite>();
		component.color = Color.white;
		// The flash starts fully transparent so that the tween controls how it fades in.
		component.alpha = 0f;
		NGUITools.SetActive(gameObject_11, true);
		UITweener component2 = gameObject_11.GetComponent<UITweener>();
		if (component2 != null)
		{
			component2.ResetToBeginning();
			component2.PlayForward();
			// The finish handler hides the flash sprite again; each call adds the handler to
			// onFinished once more.
			EventDelegate.Add(component2.onFinished, FlashFinish);
		}
	}

	public void SetState(State state_2)
	{
		switch (state_2)
		{
		case State.GamePreViewState:
			NGUITools.SetActive(gameObject_2, true);
			NGUITools.SetActive(gameObject_6, false);
			InternalEnterState(state_2);
			break;
		case State.GamePlayState:
			NGUITools.SetActive(gameObject_3, false);
			NGUITools.SetActive(gameObject_2, false);
			NGUITools.SetActive(gameObject_0, true);
			NGUITools.SetActive(gameObject_4, wasSightActive);
			NGUITools.SetActive(gameObject_6, false);
			NGUITools.SetActive(gameObject_5, false);
			NGUITools.SetActive(gameObject_7, false);
			InternalEnterState(state_2);
			break;
		case State.GamePauseState:
			Time.timeScale = 0f;
			// The sight object's visibility is captured before it is hidden so that entering
			// GamePlayState can restore it; GamePlayState reads wasSightActive and never writes
			// it.
			wasSightActive = gameObject_4.active;
			NGUITools.SetActive(gameObject_0, false);
			NGUITools.SetActive(gameObject_4, false);
			NGUITools.SetActive(gameObject_3, true);
			NGUITools.SetActive(gameObject_6, true);
			InternalEnterState(state_2);
			break;
		case State.GamePreOverState:
			NGUITools.SetActive(gameObject_8, true);
			NGUITools.SetActive(gameObject_0, false);
			NGUITools.SetActive(gameObject_4, false);
			NGUITools.SetActive(gameObject_3, false);
			NGUITools.SetActive(gameObject_6, true);
			InternalEnterState(state_2);
			break;
		case State.GameHelpOverState:
			NGUITools.SetActive(gameObject_9, true);
			NGUITools.SetActive(gameObject_8, false);
			NGUITools.SetActive(gameObject_0, false);
			NGUITools.SetActive(gameObject_4, false);
			NGUITools.SetActive(gameObject_3, false);
			NGUITools.SetActive(gameObject_6, true);
			InternalEnterState(state_2);
			break;
		case State.GameAttackState:
			// Time is forced back to normal speed here, so attacking from a paused or buy state
			// resumes time.
			Time.timeScale = 1f;
			// GameAttackState keeps time running, unlike pause and buy, but still records and
			// hides the sight.
			wasSightActive = gameObject_4.active;
			NGUITools.SetActive(gameObject_0, false);
			NGUITools.SetActive(gameObject_4, false);
			NGUITools.SetActive(gameObject_3, false);
			NGUITools.SetActive(gameObject_5, true);
			NGUITools.SetActive(gameObject_6, false);
			InternalEnterState(state_2);
			break;
		case State.GameOverState:
			// At game over a trial weapon is taken back: the current weapon is reset if it is the
			// trial one, and the trial flag cleared before the level UI is torn down.
			if (TryData.GetIsTrying())
			{
				if (PlayerDataManager.GetCurrentUseWeapon() == PlayerPrefs.GetString("CurrentTry"))
					PlayerPrefs.SetString("current_use_weapon_", "Rifile_1_A");
				TryData.SetIsTrying(false);
			}
			if (PlayerPrefs.HasKey("CurrentTry"))
			{
				// The weapon named under this key is saved with a zero value and the key deleted,
				// so it is handled only once.
				PlayerDataManager.SaveWeaponState(PlayerPrefs.GetString("CurrentTry"), 0L);
				PlayerPrefs.DeleteKey("CurrentTry");
			}
			Debug.Log("枪没了");
			NGUITools.SetActive(gameObject_0, false);
			NGUITools.SetActive(gameObject_5, false);
			NGUITools.SetActive(gameObject_1, true);
			NGUITools.SetActive(gameObject_6, true);
			InternalEnterState(state_2);
			break;
		case State.GameBuyState:
			Time.timeScale = 0f;
			wasSightActive = gameObject_4.active;
			NGUITools.SetActive(gameObject_0, false);
			NGUITools.SetActive(gameObject_4, false);
			NGUITools.SetActive(gameObject_3, false);
			NGUITools.SetActive(gameObject_6, true);
			NGUITools.SetActive(gameObject_7, true);
			InternalEnterState(state_2);
			break;
		// GameLastShowState hides the main and sight panels but does not raise action_0.
		case State.GameLastShowState:
			NGUITools.SetActive(gameObject_0, false);
			NGUITools.SetActive(gameObject_4, false);
			break;
		}
		// previousState is recorded after the switch for every state, so ReturnPause goes back to
		// whatever state was current just before the most recent SetState call, not necessarily
		// the state before pausing.
		previousState = currentState;
		currentState = state_2;
	}

	private void Start()
	{
		LevelData levelData = SingletonDontDestoryUnity<GameManger>.Instance.LevelManager.CurrentLevelData;
		// The level's music starts once the scene begins, taking its clip name from the current
		// level data.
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
