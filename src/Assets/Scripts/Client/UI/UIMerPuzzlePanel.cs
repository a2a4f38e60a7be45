/*
 * Shows progress toward a puzzle reward. Init grays every piece not yet earned and, when
 * isLevelFrist is set, fades in a piece that has just been earned. It then shows either the count
 * still needed or a completion message with Effet.
 */
using UnityEngine;

public class UIMerPuzzlePanel : MonoBehaviour
{
    public UISprite[] Puzzles;

    public TweenAlpha[] PuzzleAlphas;
    public UILabel CountLabel;
    public GameObject Effet;

    int index;
    int merCount = 30;

    public void Init(int index,bool isLevelFrist)
    {
        this.index = index;
        Effet.SetActive(false);

        for (int i = 0; i < Puzzles.Length; i++)
        {
            PuzzleAlphas[i].gameObject.SetActive(false);
        }

        // One piece is earned per Puzzles.Length steps. With 6 pieces, index 6 gives crtCount 2
        // and oldCount 1, so piece 1 fades in; index 7 gives 2 and 2, so nothing plays.
        int crtCount = 1 + this.index / Puzzles.Length;
        int oldCount = 1 + (this.index-1) / Puzzles.Length;
        // For index 1 the formula would give oldCount 1, so it is forced to 0 to let piece 0 fade
        // in.
        if (this.index-1 == 0)
        {
            oldCount = 0;
        }

        for (int i = 0; i < Puzzles.Length; i++)
        {
            GreyUIController.GetInstance().ChangeUISpriteToGray(Puzzles[i], i >= crtCount, GreyUIController.AtlasName.MerPuzzle);
        }

        if (index < (int)GameConfig.MER_PUZZLE_COUNT)
        {
            if (isLevelFrist)
            {
                if (oldCount != crtCount)
                {
                    PuzzleAlphas[crtCount - 1].gameObject.SetActive(true);
                    PuzzleAlphas[crtCount - 1].ResetToBeginning();
                    PuzzleAlphas[crtCount - 1].PlayForward();
                }
            }
            CountLabel.SetText("再通过[DC5F17]{0}关[-]，即可获得强力BOSS佣兵：[DC5F17]绝世兽皇[-]！", (int)GameConfig.MER_PUZZLE_COUNT - index);
        }
        else
        {
            Effet.SetActive(true);
            CountLabel.SetText("恭喜你获得强力BOSS佣兵：[DC5F17]绝世兽皇[-]！");
        }
    }

}
