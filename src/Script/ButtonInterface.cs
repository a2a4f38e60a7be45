using UnityEngine;

//其它类只需继承本类即可拥有的默认方法
public class ButtonInterface : MonoBehaviour {

	//构造类
	public ButtonInterface ()
	{
	}
	
	/// <summary>
	/// 按下
	/// </summary>
	/// <param name="n">N.</param>
	public virtual void procTouchDown(GameObject n)
	{

	}

	//松开
	public virtual void procTouchUp(GameObject n)
	{

	}

	//拖动
	public virtual void procDrag(GameObject n  ,  Vector2 v)
	{

	}
}
