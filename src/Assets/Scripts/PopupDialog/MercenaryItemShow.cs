using UnityEngine;

public class MercenaryItemShow : ButtonInterface
{
		public UILabel NameLabel;
		public UILabel DescLabel;
		public RolePropertyUI PropertyUI;

		public void Init (MercenarInfo info)
		{
				ItemInfo _chioInfo = new ItemInfo(info.GetChipID ());
				ItemInfo _compInfo = new ItemInfo(_chioInfo.GetCompId ());

				info.UpdateProperty ();
				info.ResetCurrentPro ();

				NameLabel.text = _compInfo.GetColorName ();
				DescLabel.text = info.GetDes ();
				PropertyUI.Init (info.GetProperty ());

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
