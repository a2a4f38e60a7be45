using UnityEngine;

public class EquipItemShow : ButtonInterface
{
		public UILabel NameLabel;
		public UILabel DescLabel;
		public UIShowItemInfo ItemInfoUI;

		public void Init (ItemInfo info)
		{
				NameLabel.text = info.GetColorName ();
				DescLabel.text = info.GetNote ();
				ItemInfoUI.Init (info);
		}

		public override void procTouchUp (GameObject n)
		{
				switch (n.name) {
				//关闭
				case "Close":
						Destroy (this.gameObject);
						break;
				}
		}

}
