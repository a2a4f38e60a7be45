/*
 * Writes an integer level into a single label.
 */
using UnityEngine;

public class FightingSpiritItem : MonoBehaviour 
{
  public UILabel LevelLabel;

  public void SetLevel ( int level )
  {
    LevelLabel.text = level.ToString ();
  }
}
