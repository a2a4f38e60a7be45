/*
 * Swaps attachments on a SkeletonAnimator's skeleton to show a character's equipment, one body
 * region at a time. Unless ChangeSuit ran first, Start loads the shown equipment from the
 * ControllerPlayer on this object, or from the local player's data when there is none. ChangeEquip
 * routes one item to its region, and ChangeSuit applies one suit id to all four regions. Each
 * region picks a boy or girl variant by comparing the stored role id with GameConfig.MAN_PLAYER.
 * Boy suit ids run up to 13; girl ids start above 13 and are shifted down by 13 before the
 * attachment names are built.
 */
using UnityEngine;

public class ChangeEquController : MonoBehaviour
{
    /// <summary>
    /// Found in Awake; InitEquip, ChangeSuit and ChangeEquip return early while it is null.
    /// </summary>
    [HideInInspector]
    public SkeletonAnimator sAnimator;

    private ControllerPlayer role;

    /// <summary>
    /// ChangeSuit sets this so that Start skips loading equipment over a suit applied before Start;
    /// ChangeEquip overwrites it with its isInit argument.
    /// </summary>
    bool isSuit = false;

    /// <summary>
    /// Role id that decides the boy or girl variant; it stays -1 until a change call or InitEquip
    /// sets it.
    /// </summary>
    private int roldID = -1;

    private void Awake()
    {
        sAnimator = GetComponent<SkeletonAnimator>();
    }

    void Start()
    {

        // Fetched in Start rather than Awake; InitEquip fetches it again if it is still missing.
        role = GetComponent<ControllerPlayer>();

        if (!isSuit)
        {
            InitEquip();
        }
    }

    public void InitEquip()
    {
        if (sAnimator == null)
            return;

        if (role == null)
        {
            role = GetComponent<ControllerPlayer>();
        }

        ItemInfo[] iteminfos;
        // Without a ControllerPlayer on this object, the equipment comes from the local player's
        // data.
        if (role == null)
        {
            iteminfos = Singleton<PlayerData>.Instance.selfData.GetShowEquips();
            
        }
        else
        {
            iteminfos = role.GetRoleData().GetShowEquips();
        }

        if (role != null)
        {
            roldID = role.GetRoleData().GetRoleInfo().GetRoleId();
        }

        // When roldID is still -1, ChangeEquip falls back to the local player's role id; isInit
        // true sets isSuit for each item.
        foreach (ItemInfo v in iteminfos)
        {
            ChangeEquip(v, roldID, true);
        }
    }

    /// <summary>
    /// Applies one suit id to weapon, helmet, armour and legs. The role id is stored before the
    /// sAnimator check, so it is kept even when nothing is drawn.
    /// </summary>
    public void ChangeSuit(int suitID, int roldID = -1)
    {
        this.roldID = roldID;

        if (roldID == -1)
            this.roldID = Singleton<PlayerData>.Instance.selfData.GetRoleInfo().GetRoleId();

        if (sAnimator == null)
            return;

        isSuit = true;

        ChangeWeapon(suitID);
        ChangeHelmet(suitID);
        ChangeArmor(suitID);
        ChangeLeg(suitID);
    }

    /// <summary>
    /// Only items of type EQUIP reach the region switch. Null items and other types change nothing
    /// but isSuit and the role id, and unlisted equip types fall through the switch untouched.
    /// </summary>
    public void ChangeEquip(ItemInfo equ, int roldID = -1, bool isInit = false)
    {
        // isSuit takes the isInit flag, so a single change that is not part of initialisation
        // clears it.
        isSuit = isInit;

        this.roldID = roldID;

        if (roldID == -1)
            this.roldID = Singleton<PlayerData>.Instance.selfData.GetRoleInfo().GetRoleId();

        if (sAnimator == null)
            return;

        if (equ != null)
        {
            if (equ.GetItemType() == ItemType.EQUIP)
            {
                switch (equ.GetEquipType())
                {
                    case EquipType.WEAPON:
                        
                        ChangeWeapon(equ.GetSuitID());
                        

                        break;
                    case EquipType.HELM:
                        
                        ChangeHelmet(equ.GetSuitID());
                        

                        break;
                    case EquipType.ARMOUR:
                        
                        ChangeArmor(equ.GetSuitID());
                        

                        break;
                    case EquipType.LEG:
                        
                        ChangeLeg(equ.GetSuitID());
                        

                        break;
                }
            }
        }
    }

    /// <summary>
    /// Any role id other than GameConfig.MAN_PLAYER goes to the girl variant.
    /// </summary>
    public void ChangeWeapon(int suitID)
    {
        if (roldID == (int)GameConfig.MAN_PLAYER)
            ChangeWeaponBoy(suitID);
        else
            ChangeWeaponGirl(suitID);
    }

    /// <summary>
    /// Boy ids up to 13 map straight to names such as weaponlv5, and larger ids only log a warning;
    /// ids of zero or below are not rejected.
    /// </summary>
    private void ChangeWeaponBoy(int suitID)
    {
        //最多13个等级
        if (suitID > 13)
            Debug.LogWarning(" ~~~~~~~~~~~ Boy suitID is error!!!   suitID = " + suitID);
        else
        {
            sAnimator.skeleton.SetAttachment("weapon", "weaponlv" + suitID);
        }
    }

    /// <summary>
    /// Girl ids must exceed 13 and are shifted down, so suit 18 sets the weapon slot to weaponlv5;
    /// ids of 13 or less only log a warning.
    /// </summary>
    private void ChangeWeaponGirl(int suitID)
    {
        if (suitID <= 13)
            Debug.LogWarning(" ~~~~~~~~~~~ Girl suitID is error!!!   suitID = " + suitID);
        else
        {
            suitID = suitID - 13;
            sAnimator.skeleton.SetAttachment("weapon", "weaponlv" + suitID);
        }
    }

    protected void ChangeLeg(int suitID)
    {
        if (roldID == (int)GameConfig.MAN_PLAYER)
            ChangeLegBoy(suitID);
        else
            ChangeLegGirl(suitID);
    }

    /// <summary>
    /// Sets the four waist slots, both leg slots and four slots per foot; both feet use the same
    /// foot01lv to foot04lv attachments.
    /// </summary>
    protected void ChangeLegBoy(int suitID)
    {
        //最多13个等级
        if (suitID > 13)
            Debug.LogWarning(" ~~~~~~~~~~~ Boy suitID is error!!!   suitID = " + suitID);
        else
        {


            sAnimator.skeleton.SetAttachment("waist01", "waist01lv" + suitID);
            sAnimator.skeleton.SetAttachment("waist02", "waist02lv" + suitID);
            sAnimator.skeleton.SetAttachment("waist03", "waist03lv" + suitID);
            sAnimator.skeleton.SetAttachment("waist04", "waist04lv" + suitID);

            sAnimator.skeleton.SetAttachment("leftleg", "leftleg01lv" + suitID);
            sAnimator.skeleton.SetAttachment("rightleg", "rightleg01lv" + suitID);

            //左脚
            sAnimator.skeleton.SetAttachment("leftfoot01", "foot01lv" + suitID);
            sAnimator.skeleton.SetAttachment("leftfoot02", "foot02lv" + suitID);
            sAnimator.skeleton.SetAttachment("leftfoot03", "foot03lv" + suitID);
            sAnimator.skeleton.SetAttachment("leftfoot04", "foot04lv" + suitID);

            //右脚
            sAnimator.skeleton.SetAttachment("rightfoot01", "foot01lv" + suitID);
            sAnimator.skeleton.SetAttachment("rightfoot02", "foot02lv" + suitID);
            sAnimator.skeleton.SetAttachment("rightfoot03", "foot03lv" + suitID);
            sAnimator.skeleton.SetAttachment("rightfoot04", "foot04lv" + suitID);
        }
    }

    /// <summary>
    /// Suit 14 becomes level 1, giving names such as waist01lv1. Only three waist slots are set,
    /// the foot slots use partly different attachment names from the boy variant, and rightfoot04
    /// is not touched.
    /// </summary>
    protected void ChangeLegGirl(int suitID)
    {
        if (suitID <= 13)
            Debug.LogWarning(" ~~~~~~~~~~~ Girl suitID is error!!!   suitID = " + suitID);
        else
        {
            suitID = suitID - 13;

            sAnimator.skeleton.SetAttachment("waist01", "waist01lv" + suitID);
            sAnimator.skeleton.SetAttachment("waist02", "waist02lv" + suitID);
            sAnimator.skeleton.SetAttachment("waist03", "waist03lv" + suitID);

            sAnimator.skeleton.SetAttachment("leftleg", "leftleg01lv" + suitID);
            sAnimator.skeleton.SetAttachment("rightleg", "rightleg01lv" + suitID);

            //左脚
            sAnimator.skeleton.SetAttachment("leftfoot01", "foot01lv" + suitID);
            sAnimator.skeleton.SetAttachment("leftfoot02", "foot02lv" + suitID);
            sAnimator.skeleton.SetAttachment("leftfoot03", "leftfootlv" + suitID);
            sAnimator.skeleton.SetAttachment("leftfoot04", "rightfootlv" + suitID);

            //右脚
            sAnimator.skeleton.SetAttachment("rightfoot01", "foot01lv" + suitID);
            sAnimator.skeleton.SetAttachment("rightfoot02", "foot02lv" + suitID);
            sAnimator.skeleton.SetAttachment("rightfoot03", "rightfootlv" + suitID);

        }
    }

    protected void ChangeHelmet(int suitID)
    {
        if (roldID == (int)GameConfig.MAN_PLAYER)
            ChangeHelmetBoy(suitID);
        else
            ChangeHelmetGirl(suitID);
    }

    protected void ChangeHelmetBoy(int suitID)
    {
        //最多13个等级
        if (suitID > 13)
            Debug.LogWarning(" ~~~~~~~~~~~ Boy suitID is error!!!   suitID = " + suitID);
        else
        {
            sAnimator.skeleton.SetAttachment("head01", "head01lv" + suitID);
            sAnimator.skeleton.SetAttachment("head02", "head02lv" + suitID);
        }
    }

    /// <summary>
    /// The girl variant also sets the hair slot to hair01lv plus the shifted level.
    /// </summary>
    protected void ChangeHelmetGirl(int suitID)
    {
        if (suitID <= 13)
            Debug.LogWarning(" ~~~~~~~~~~~ Girl suitID is error!!!   suitID = " + suitID);
        else
        {
            suitID = suitID - 13;
            sAnimator.skeleton.SetAttachment("head01", "head01lv" + suitID);
            sAnimator.skeleton.SetAttachment("head02", "head02lv" + suitID);
            sAnimator.skeleton.SetAttachment("hair", "hair01lv" + suitID);
        }
    }

    protected void ChangeArmor(int suitID)
    {
        if (roldID == (int)GameConfig.MAN_PLAYER)
            ChangeArmorBoy(suitID);
        else
            ChangeArmorGirl(suitID);
    }

    /// <summary>
    /// Armour covers both body slots plus the left and right arm and hand slots; the girl variant
    /// sets the same slots after its shift by 13.
    /// </summary>
    protected void ChangeArmorBoy(int suitID)
    {
        //最多13个等级
        if (suitID > 13)
            Debug.LogWarning(" ~~~~~~~~~~~ Boy suitID is error!!!   suitID = " + suitID);
        else
        {
            sAnimator.skeleton.SetAttachment("body01", "body01lv" + suitID);
            sAnimator.skeleton.SetAttachment("body02", "body02lv" + suitID);

            sAnimator.skeleton.SetAttachment("leftarm", "leftarm01lv" + suitID);
            sAnimator.skeleton.SetAttachment("lefthand", "lefthand01lv" + suitID);

            sAnimator.skeleton.SetAttachment("rightarm", "rightarm01lv" + suitID);
            sAnimator.skeleton.SetAttachment("righthand", "righthand01lv" + suitID);
        }
    }

    protected void ChangeArmorGirl(int suitID)
    {
        if (suitID <= 13)
            Debug.LogWarning(" ~~~~~~~~~~~ Girl suitID is error!!!   suitID = " + suitID);
        else
        {
            suitID = suitID - 13;
            sAnimator.skeleton.SetAttachment("body01", "body01lv" + suitID);
            sAnimator.skeleton.SetAttachment("body02", "body02lv" + suitID);

            sAnimator.skeleton.SetAttachment("leftarm", "leftarm01lv" + suitID);
            sAnimator.skeleton.SetAttachment("lefthand", "lefthand01lv" + suitID);

            sAnimator.skeleton.SetAttachment("rightarm", "rightarm01lv" + suitID);
            sAnimator.skeleton.SetAttachment("righthand", "righthand01lv" + suitID);
        }
    }
}
