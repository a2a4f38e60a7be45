/*
 * Runs a scripted tutorial as a numbered sequence of TutorialInfo steps, shown one at a time in
 * the panel's tip label. Idx is the shared step counter, and ShowNextTutorialTips is the only
 * place that advances it. Some steps advance from Update: step 0 on player position and step 9 on
 * the QTE check. Others advance when scene events call HideAtkHand or HideSkillHand. The Show and
 * Hide methods are hooked to the steps' StartAction and EndAction events, and they toggle scene
 * buttons, touch controls and hint graphics.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class TutorialManager : MonoBehaviour
{
    public SceneManagerTutorial Scene;
    public UIGameSceneTutorial Panel;

    public GameObject Arrow;
    public GameObject MoveHand;
    public GameObject AtkHand;
    public GameObject SkillHand;

    public List<TutorialInfo> Tutorials;

    /// <summary>
    /// -1 means no step has been shown yet; the first ShowNextTutorialTips call moves it to 0.
    /// </summary>
    private int Idx = -1;

    [System.Serializable]
    public class TutorialInfo
    {
        public string text;
        public float delay = 0.0f;
        public UnityEvent StartAction;
        public UnityEvent EndAction;
    }

    void Start()
    {
        // These tweens loop forever as yoyos. The move hand slides 100 units right of its starting
        // anchor and back each second, and the attack and skill hands pulse up to 1.5x scale.
        MoveHand.transform.rectTransform().DOAnchorPos(new Vector2(100, 0), 1.0f).SetRelative().SetLoops(-1, LoopType.Yoyo);
        AtkHand.transform.rectTransform().DOScale(1.5f, 0.8f).SetLoops(-1, LoopType.Yoyo);
        SkillHand.transform.rectTransform().DOScale(1.5f, 0.8f).SetLoops(-1, LoopType.Yoyo);
        // Invoke finds the method by name, so renaming ShowNextTutorialTips breaks this call.
        Invoke("ShowNextTutorialTips", 0.1f);
    }

    void Update()
    {
        // Steps not listed here do nothing per frame and wait for an external call to advance.
        switch (Idx)
        {
            case 0:
                // Advances once the player is within 1 world unit of (2, -2.5). For example,
                // standing at (2.6, -1.7) gives a distance of exactly 1.0, which counts.
                if (Vector2.Distance(Singleton<GameManager>.Instance.PlayerCtrl.GetPosition(), new Vector2(2, -2.5f)) <= 1.0f)
                    ShowNextTutorialTips();
                break;
            case 2:
            case 4:
            case 6:
            case 8:
                // The battle simulation only ticks during these steps; at every other step it is
                // frozen.
                Scene.UpdateBattle();
                break;
            case 9:
                // Advances once the panel reports the QTE at its centre.
                if (Panel.isForceQTEAtCenter())
                    ShowNextTutorialTips();
                break;
            default:
                break;
        }
    }

    void FixedUpdate()
    {

    }

    public void ShowNextTutorialTips()
    {
        // There is no bounds check, so Idx must stay below Tutorials.Count or the indexing below
        // throws.
        Idx++;

        // Literal backslash-n sequences typed in the inspector become real line breaks.
        Panel.TipsLabel.SetText(Tutorials[Idx].text.Replace("\\n", "\n"));
        Panel.Tips.SetActive(true);

        // The new step's StartAction runs before the previous step's EndAction.
        if (Tutorials[Idx].StartAction != null)
            Tutorials[Idx].StartAction.Invoke();

        // Step 0 has no predecessor, so only later steps end the previous one.
        if (Idx != 0 && Tutorials[Idx - 1] != null)
            Tutorials[Idx - 1].EndAction.Invoke();
    }

    public void ShowMoveTutorial()
    {
        Scene.ShowBtnMove();
        Arrow.SetActive(true);
    }

    public void HideMoveTutorial()
    {
        Arrow.SetActive(false);
    }

    public void HideMoveHand()
    {
        MoveHand.SetActive(false);
    }

    public void ShowAtkTutorial()
    {
        Scene.ShowBtnAtk();
        Scene.GenerateBattleMonster(true);
    }

    public void HideAtkTutorial()
    {
        AtkHand.SetActive(false);
        Scene.goMove.SetActive(true);
        Scene.BtnMove.activated = true;
    }

    public void HideAtkHand()
    {
        // Advances only from step 1, so later calls do nothing.
        if (Idx == 1)
            this.ShowNextTutorialTips();
    }

    public void ShowSkillTutorial()
    {
        Scene.ShowBtnSkill();
    }

    public void HideSkillTutorial()
    {
        Scene.goMove.SetActive(true);
        Scene.BtnMove.activated = true;
        Scene.BtnEAtk.activated = true;
        SkillHand.SetActive(false);
    }

    public void HideSkillHand()
    {
        // Advances only from step 3, so later calls do nothing.
        if (Idx == 3)
            ShowNextTutorialTips();
    }

    public void ShowFightTutorial()
    {
        Scene.BtnMove.activated = false;
        Scene.BtnEAtk.activated = false;
        Scene.TouchControls.gameObject.SetActive(false);
        Panel.ShowFightTutorial();
    }

    public void HideFightTUtorial()
    {
        Scene.TouchControls.gameObject.SetActive(true);
        Scene.ShowBtnMove();
        Scene.goAtk.SetActive(true);
        Scene.BtnMove.activated = true;
        Scene.BtnEAtk.activated = true;
    }

    public void ShowBossTutorial()
    {
        Scene.BtnMove.activated = false;
        Scene.BtnEAtk.activated = false;
        Scene.TouchControls.gameObject.SetActive(false);
        Panel.ShowBossTutorial();
    }

    public void HideBossTutorial()
    {
        Scene.TouchControls.gameObject.SetActive(true);
        Scene.ShowBtnMove();
        Scene.goAtk.SetActive(true);
        Scene.BtnMove.activated = true;
        Scene.BtnEAtk.activated = true;
    }

    public void ShowForceTutorial()
    {
        Scene.BtnMove.activated = false;
        Scene.BtnEAtk.activated = false;
        // Pauses the game while the force tutorial is shown.
        Singleton<GameManager>.Instance.Pause();
        Panel.ShowForceTutorial();
    }

    public void HideForceTutorial()
    {
    }

    public void ShowForceQTETutorial()
    {
        Panel.ShowForceQTETutorial();
    }

    public void HideForceQTETutorial()
    {
        Scene.TouchControls.gameObject.SetActive(true);
        Scene.BtnESkill2.activated = false;
        Scene.ShowBtnMove();
        Scene.goSkill1.SetActive(true);
        Scene.goSkill2.SetActive(true);
        Scene.goSkill3.SetActive(true);
        Scene.goSkill4.SetActive(true);
        Scene.goAtk.SetActive(true);
        Scene.BtnMove.activated = true;
        Scene.BtnEAtk.activated = true;
        Scene.BtnESkill2.activated = true;
        // Clears any running skill-2 cooldown so the skill is ready at once.
        Scene.BtnSkill2.CleanCD();
        Scene.BtnESkill2.activated = true;
    }
}
