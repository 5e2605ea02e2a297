/*
 * Runs the timed button-press sequence of an animal attack. When the UI manager enters the attack
 * state, EnterState reads the press count and hang time, and ShowClickButton places that many
 * buttons on random, distinct cells of a three-by-two grid with staggered start times. Each press
 * calls ButtonClick, which lowers buttonCilCount. AttackSucceed resolves the attack only once that
 * count reaches zero, while AttackFailure ends it at once. Both paths close every button and end a
 * running help step.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameInAttackControl : MonoBehaviour {
    public UIAttackButton[] uiAttackButtons;//上面的按钮数组

    /// <summary>
    /// 是否开启帮助开枪状态
    /// </summary>
    private bool ishelpAttackState = false;

    private bool attackSucceed = true;

    private float[] xSetValue ;
    //生成按钮的区域的范围
    private float[] ySetValue = new float[] { -100.0f, 100.0f };
    //下面按钮对应的索引
    private int BottomIndex = 2;

    /// <summary>
    /// 生成按钮时间
    /// </summary>
    private float attackHoldTime=0f;

    /// <summary>
    /// 准确开枪按钮
    /// </summary>
    private int buttonShowIndex=0;
    /// <summary>
    /// 需要开枪的次数
    /// </summary>
    private int buttonCilCount=0;
    /// <summary>
    /// 按钮锚点
    /// </summary>
    private UIAnchor uianchor;
    /// <summary>
    /// 按钮精灵
    /// </summary>
    private UISprite uisprite;

    public GameObject ButtonSpriteObject;
    //开枪成功
    public void AttackSucceed() {
        // Only a call made after the last ButtonClick, with the count at 0, plays the melee sound,
        // closes the buttons and stops the attack loop. The help block below runs on every call,
        // whatever the count.
        if (buttonCilCount == 0) {
            Attack attack = SingletonUnity<GameInUIManager>.Instance.AttackAnimal.CurrentState as Attack;
            if (attack != null) {
               attack.AttackSucceed();
                SingletonDontDestoryUnity<AudioManager>.Instance.PlaySound(AudioManager.MELEE_USE, 0f);
                for (int i = 0; i < uiAttackButtons.Length; i++)
                {
                    uiAttackButtons[i].CloseDialog();
                }
            }
            SingletonDontDestoryUnity<AudioManager>.Instance.Stop(AudioManager.ANIMAL_ATTACK, 0.5f);
        }

        if (ishelpAttackState)
        {
            SingletonUnity<GameHelperManager>.Instance.CloseAttack(1.5f);
            PlayerDataManager.SetHelpAttackState();
        }
    }

    public void AttackFailure()
    {
        Attack attack = SingletonUnity<GameInUIManager>.Instance.AttackAnimal.CurrentState as Attack;
        if (attack != null)
        {
            attack.AttackFailure();
            SingletonDontDestoryUnity<AudioManager>.Instance.PlaySound(AudioManager.ANIMAL_BITE, 1f);
            for (int i = 0; i < uiAttackButtons.Length; i++)
            {
                uiAttackButtons[i].CloseDialog();
            }
        }

        if (ishelpAttackState)
        {
            SingletonUnity<GameHelperManager>.Instance.CloseAttack(0f);
            PlayerDataManager.SetHelpAttackState();
        }
        SingletonDontDestoryUnity<AudioManager>.Instance.Stop(AudioManager.ANIMAL_ATTACK, 0.5f);
    }

    public GameInAttackControl()
    {
        // xSetValue holds the three column x positions and is filled in the constructor, so it
        // exists before the first ShowClickButton. ySetValue holds the two row y positions.
        xSetValue = new float[] { -200.0f, 0, 200.0f };
    }

    private void EnterState(GameInUIManager.State state) {
        if (state == GameInUIManager.State.GameAttackState) {
            // Count and hang time are read again on each entry into the attack state. Example: a 3
            // s hang time with the Drink prop becomes 6 s, and each button then gets 3 s and 3 s.
            buttonCilCount = SingletonDontDestoryUnity<GameManger>.Instance.NumButton;
            attackHoldTime = SingletonDontDestoryUnity<GameManger>.Instance.LevelManager.CurrentLevelData.attackHangTime;
            if (SingletonDontDestoryUnity<GameManger>.Instance.CurrentPlayer.IsUseProp(Player.PropType.Drink)) {
                attackHoldTime *= 2;
            }
            //开始设置为默认状态
            ishelpAttackState = false;
            ShowClickButton(attackHoldTime);
            SingletonDontDestoryUnity<AudioManager>.Instance.PlaySound(AudioManager.ANIMAL_ATTACK);
        }
    }

    private void OnDisable()
    {
        if (SingletonUnity<GameInUIManager>.HasInstance)
        {
            GameInUIManager uiManager = SingletonUnity<GameInUIManager>.Instance;
            // Delegate.Remove matches on target and method, so this fresh delegate detaches the
            // one OnEnable added. Nothing happens when no UI manager exists.
            uiManager.EnterState = (System.Action<GameInUIManager.State>)System.Delegate.Remove(uiManager.EnterState, new System.Action<GameInUIManager.State>(EnterState));
        }
    }
    private void OnEnable()
    {
        if (SingletonUnity<GameInUIManager>.HasInstance)
        {
            GameInUIManager uiManager = SingletonUnity<GameInUIManager>.Instance;
            uiManager.EnterState = (System.Action<GameInUIManager.State>)System.Delegate.Combine(uiManager.EnterState, new System.Action<GameInUIManager.State>(EnterState));
        }
    }

    private void ShowClickButton(float buttonHoldTime)
    {
        if (SingletonUnity<GameHelperManager>.Instance.GetAttackState())
        {
            ishelpAttackState = true;
        }
        for (int i = 0; i < uiAttackButtons.Length; i++)
        {
            uiAttackButtons[i].CloseDialog();
        }
        // The six entries are grid cells: slot % 3 picks the column and slot / 3 picks the row.
        // Each picked entry is removed, so no two buttons share a cell and at most six can be
        // placed.
        List<int> pos = new List<int>();
        pos.Add(0);
        pos.Add(1);
        pos.Add(2);
        pos.Add(3);
        pos.Add(4);
        pos.Add(5);
        
        float prevPlayTime = 0;
        float holdTime = buttonHoldTime;
        for (int i = 0; i < buttonCilCount; i++)
        {
            int index = Random.Range(0, pos.Count);
            //帮助状态下第一个按钮固定显示在中间位置
            if (ishelpAttackState && i==buttonShowIndex)
            {
                // With buttonShowIndex at 0, this is the first pick, while pos still holds all six
                // cells. pos[4] is therefore cell 4, which is column 1 (x 0) and row 1 (y 100).
                index = 4;
            }
            int slot = pos[index];
            pos.RemoveAt(index);
            // The int overload of Random.Range excludes its maximum, so the jitter runs from -10
            // to 9 on each axis. Cell 2, for example, lands near (200, -100).
            Vector3 buttonPos = new Vector3(xSetValue[slot % 3] + Random.Range(-10, 10), ySetValue[slot / 3] + Random.Range(-10, 10), 0);
            uiAttackButtons[i].ShowDialog(buttonPos, prevPlayTime, holdTime * 0.5f, (holdTime * 0.5f));
            // Each later button starts 0.5 to 1.0 s after the one before it, for example at 0, 0.7
            // and 1.5 s.
            prevPlayTime += Random.Range(0.5f, 1.0f);
        }
    }

    public void ButtonClick()
    {
        buttonCilCount--;
        SingletonDontDestoryUnity<AudioManager>.Instance.PlaySound(AudioManager.ANIMAL_ATTACK_BUTTON);    

    }
}
