/*
 * Moves a pooled diamond to a target over a random 0.5 to 1 seconds with an out-sine ease. Only
 * when a callback is given does it despawn the diamond to DiamondPool and report its value.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class FruitDiamondItem : MonoBehaviour
{
  public void Init(Vector3 pos, int val, Action<int> OnMoveEnd)
  {
    transform.DOMove(pos, UnityEngine.Random.Range(0.5f, 1f)).SetEase(Ease.OutSine).OnComplete(() => 
    {
      if(OnMoveEnd != null)
      {
        var spawnPool = PathologicalGames.PoolManager.Pools["DiamondPool"];
        spawnPool.Despawn(transform);
        OnMoveEnd(val);
      }
    });
  }

  // Use this for initialization
  void Start()
  {

  }

  // Update is called once per frame
  void Update()
  {

  }
}
