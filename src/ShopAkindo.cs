using UnityEngine;

public class ShopAkindo : ShopIconHelper
{
	public TextMeshHelper m_AkindoText;

	public TextMeshHelper m_PriceText;

	public TextMeshHelper m_NameText;

	public exSprite m_IconTexture;

	public GameObject m_BuyButton;

	public GameObject m_NotBuyButton;

	public TextMeshHelper m_BuyButtonText;

	public TextMeshHelper m_NotBuyButtonText;

	public exSprite m_PriceIcon;

	private int m_Price;

	public TextMeshHelper m_OptionInvolvedWithCatText;

	public GameObject m_OptionInvolvedWithCat;

	public GameObject m_OptionSoundDecoParts;

	public GameObject m_OptionTileDecoParts;

	[SerializeField]
	private exSprite[] m_ItemOptions;

	public ExtendShopIconManager m_ExtendShopIcon;

	public TextMeshHelper m_CopyRightText;

	/// <summary>
	/// Indexed by (int)type in SetUI, so every AkindoShopType value passed there must have an entry
	/// in this array.
	/// </summary>
	private Vector3[] m_ButtonPosition = new Vector3[]
	{
		new Vector3(150f, -205f, -1f),
		new Vector3(0f, -205f, -1f)
	};

	private Vector3[] m_ExtendShopIconPosition = new Vector3[]
	{
		new Vector3(-255f, 85f, -1f),
		new Vector3(-255f, 85f, -1f),
		new Vector3(-255f, 85f, -1f),
		new Vector3(-255f, 85f, -1f)
	};

	private Vector3[] m_ExtendShopIconScale = new Vector3[]
	{
		new Vector3(0.75f, 0.75f, 1f),
		new Vector3(0.65f, 0.65f, 1f),
		new Vector3(0.65f, 0.65f, 1f),
		new Vector3(0.6f, 0.6f, 1f)
	};

	private Vector3[] m_ShopBgPosition = new Vector3[]
	{
		new Vector3(50f, -75f, 1f),
		new Vector3(50f, -75f, 1f),
		new Vector3(50f, -75f, 1f),
		new Vector3(50f, -75f, 1f)
	};

	/// <summary>
	/// Indexed by the price's character count minus one. All eight entries are equal, so any price
	/// of one to eight characters puts the icon at (60, -20, -1).
	/// </summary>
	private Vector3[] m_PricePosition = new Vector3[]
	{
		new Vector3(60f, -20f, -1f),
		new Vector3(60f, -20f, -1f),
		new Vector3(60f, -20f, -1f),
		new Vector3(60f, -20f, -1f),
		new Vector3(60f, -20f, -1f),
		new Vector3(60f, -20f, -1f),
		new Vector3(60f, -20f, -1f),
		new Vector3(60f, -20f, -1f)
	};

	public Color BLACK = Color.white;

	public Color BROWN = Color.white;

	public Color RED = Color.white;

	public Color BLUE = Color.white;

	public Color YELLOW = Color.white;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void SetUI(ItemList item, AkindoShopType type)
	{
		// The position is reset first because the InBox case below moves the icon to x = 0, and
		// that shift would otherwise carry over to the next item shown.
		this.m_IconTexture.transform.localPosition = new Vector3(-120f, -20f, -1f);
		ItemListParam itemList = GameController.sInstance.m_ItemList;
		if (type == AkindoShopType.FIRST)
		{
			// IsSiloItem only chooses the intro text key; the rest of the branch is identical.
			if (itemList.Param[(int)item].IsSiloItem)
			{
				this.m_AkindoText.SetTextByKeyString("AKINDO_LOST_PURCHASE_TEXT", true, string.Empty);
			}
			else
			{
				this.m_AkindoText.SetTextByKeyString("AKINDO_PURCHASE_TEXT", true, string.Empty);
			}
			this.m_NotBuyButtonText.SetTextByKeyString("SHOP_NOTBUY", true, string.Empty);
			this.m_BuyButtonText.SetTextByKeyString("SHOP_BUY", true, string.Empty);
			this.m_BuyButton.SetActive(true);
			this.m_BuyButton.transform.localPosition = this.m_ButtonPosition[(int)type];
			this.m_NotBuyButton.SetActive(true);
			this.m_PriceIcon.gameObject.SetActive(true);
			this.m_PriceText.gameObject.SetActive(true);
			// Precedence: a positive event-currency price wins; otherwise a GetCoinPrice result of
			// -1 selects the ruby price; otherwise the coin price is shown. Every branch sets the
			// icon scale, because the event sprite shrinks it to 0.6 and a later item would
			// otherwise inherit that.
			int coinPrice = GameController.GetCoinPrice(item);
			int rubyPrice = GameController.GetRubyPrice(item);
			int eventCurrencyPrice = GameController.GetEventCurrencyPrice(item);
			if (eventCurrencyPrice > 0)
			{
				this.m_Price = eventCurrencyPrice;
				SpriteUtility.SetSpriteFromName(this.m_PriceIcon, "Item1728", ItemMaterialType.Default);
				this.m_PriceIcon.scale = new Vector2(0.6f, 0.6f);
			}
			else if (coinPrice == -1)
			{
				this.m_Price = rubyPrice;
				SpriteUtility.SetSpriteFromName(this.m_PriceIcon, "Item0400", ItemMaterialType.Default);
				this.m_PriceIcon.scale = new Vector2(1f, 1f);
			}
			else
			{
				this.m_Price = coinPrice;
				SpriteUtility.SetSpriteFromName(this.m_PriceIcon, "Item0401", ItemMaterialType.Default);
				this.m_PriceIcon.scale = new Vector2(1f, 1f);
			}
			this.m_PriceText.SetText(this.m_Price.ToString());
			// The enum name of ObjectName serves as the localization key.
			this.m_NameText.SetTextByKeyString(itemList.Param[(int)item].ObjectName.ToString(), true, string.Empty);
			this.m_NameText.transform.localPosition = new Vector3(0f, 115f, -2f);
			// AX10 and PICKAX10 borrow the sprite of AX and PICKAX, while color variation, option
			// checks and prices still use the original item.
			ItemList spriteItem = item;
			if (item == ItemList.AX10)
			{
				spriteItem = ItemList.AX;
			}
			else if (item == ItemList.PICKAX10)
			{
				spriteItem = ItemList.PICKAX;
			}
			SpriteUtility.SetItemSprite(this.m_IconTexture, spriteItem, ItemMaterialType.Default);
			this.m_IconTexture.color = Color.white;
			GameController.ColorVariationDeco(item, this.m_IconTexture);
			float size = 0f;
			float scale = 0f;
			// Fits the longer sprite side to 180. Example: width 90 and height 120 give size 120
			// and scale 1.5.
			if (this.m_IconTexture.width - this.m_IconTexture.height < 0f)
			{
				size = this.m_IconTexture.height;
			}
			else
			{
				size = this.m_IconTexture.width;
			}
			scale = 180f / size;
			this.m_IconTexture.scale = new Vector2(scale, scale);
			// These cases replace the fitted scale outright rather than multiplying it. HINADOLL's
			// negative x mirrors the sprite horizontally.
			switch (item)
			{
			case ItemList.REDLEAVESPOND:
				this.m_IconTexture.scale = new Vector2(0.8f, 0.8f);
				break;
			case ItemList.FOOTBALLBLUE:
			case ItemList.FOOTBALLYELLOW:
				this.m_IconTexture.scale = new Vector2(1.3f, 1.3f);
				break;
			case ItemList.ROCKSTARDECO:
			case ItemList.HOSSHI:
				this.m_IconTexture.scale = new Vector2(1.2f, 1.2f);
				break;
			case ItemList.PUBCHAIR:
				this.m_IconTexture.scale = new Vector2(1.4f, 1.4f);
				break;
			case ItemList.ILLUMINATIONCHRISTMASTREE:
				this.m_IconTexture.scale = new Vector2(1.5f, 1.5f);
				break;
			case ItemList.CHRISTMASPRESENTBOX:
				this.m_IconTexture.scale = new Vector2(1.7f, 1.7f);
				break;
			case ItemList.BIGROCKSTARDECO:
				this.m_IconTexture.scale = new Vector2(1.8f, 1.8f);
				break;
			case ItemList.BIGPOND:
			case ItemList.TURRET:
			case ItemList.CINDERELLACASTLE:
				this.m_IconTexture.scale = new Vector2(2.2f, 2.2f);
				break;
			case ItemList.PINWHEELYELLOW:
			case ItemList.PINWHEELORANGE:
			case ItemList.PINWHEELRED:
			case ItemList.PINWHEELPINK:
			case ItemList.PINWHEELLIGHTPINK:
			case ItemList.PINWHEELPURPLE:
			case ItemList.PINWHEELBLUE:
			case ItemList.PINWHEELLIGHTBLUE:
			case ItemList.PINWHEELGREEN:
			case ItemList.PINWHEELWHITE:
			case ItemList.MERRYGOROUNDCHRISTMAS:
			case ItemList.SALARDEUYUNI:
				this.m_IconTexture.scale = new Vector2(2f, 2f);
				break;
			case ItemList.HINADOLL:
				this.m_IconTexture.scale = new Vector2(-1.6f, 1.6f);
				break;
			case ItemList.SCHOOLPIPECHAIRBACK:
				this.m_IconTexture.scale = new Vector2(2f, 2f);
				break;
			}
			this.m_IconTexture.gameObject.SetActive(true);
			// Hidden by default; only the EXTENDSHOP case below turns it back on.
			this.m_ExtendShopIcon.gameObject.SetActive(false);
			// Receives the original item, not spriteItem.
			ItemIconOptionCheck(this.m_ItemOptions, this.m_IconTexture, item, this);
			// NYANKO and EXTENDSHOP reread the coin price and overwrite the price chosen above,
			// but the price icon keeps the sprite picked earlier.
			if (item == ItemList.NYANKO)
			{
				this.m_Price = GameController.GetCoinPrice(item);
				this.m_PriceText.SetText(this.m_Price.ToString());
				this.m_AkindoText.SetTextByKeyString("AKINDO_PURCHASE_TEXT2", true, string.Empty);
				this.m_NotBuyButtonText.SetTextByKeyString("SHOP_NOTMOVE", true, string.Empty);
				this.m_BuyButtonText.SetTextByKeyString("SHOP_MOVE", true, string.Empty);
				this.m_NameText.SetTextByKeyString("SHOP_MOVE_NAME", true, string.Empty);
			}
			else if (item == ItemList.EXTENDSHOP)
			{
				this.m_ExtendShopIcon.gameObject.SetActive(true);
				this.m_Price = GameController.GetCoinPrice(item);
				this.m_PriceText.SetText(this.m_Price.ToString());
				this.m_AkindoText.SetTextByKeyString("AKINDO_EXTEND_SHOP_TEXT", true, string.Empty);
				this.m_NotBuyButtonText.SetTextByKeyString("SHOP_NOTEXTEND", true, string.Empty);
				this.m_BuyButtonText.SetTextByKeyString("SHOP_EXTEND", true, string.Empty);
				this.m_NameText.SetTextByKeyString("EXTENDTITLE", true, string.Empty);
				// The item sprite is hidden so that only the extend-shop icon shows, and UISet is
				// called after that icon has been activated.
				this.m_IconTexture.gameObject.SetActive(false);
				this.m_ExtendShopIcon.UISet();
			}
			else if (itemList.Param[(int)item].ShopType == ShopType.DECORATION || itemList.Param[(int)item].ShopType == ShopType.SEASON || itemList.Param[(int)item].ShopType == ShopType.NONSEASON || itemList.Param[(int)item].ObjectName == ItemList.FIELD || itemList.Param[(int)item].ObjectName == ItemList.FLOWERBED)
			{
				if (PlayerController.InBox(itemList.Param[(int)item].ObjectName))
				{
					this.m_IconTexture.transform.localPosition = new Vector3(0f, -20f, -1f);
					this.m_PriceIcon.gameObject.SetActive(false);
					this.m_AkindoText.SetTextByKeyString("AKINDO_REPOSIT", true, string.Empty);
					this.m_NotBuyButtonText.SetTextByKeyString("SHOP_NOTPUT", true, string.Empty);
					this.m_BuyButtonText.SetTextByKeyString("SHOP_PUT", true, string.Empty);
				}
			}
		}
		else
		{
			// Present branch: only one button is shown and the price icon is shown with the coin
			// sprite at its plain size.
			this.m_AkindoText.SetTextByKeyString("AKINDO_LOST_PRESENT_TEXT", true, string.Empty);
			this.m_BuyButtonText.SetTextByKeyString("SHOP_GET", true, string.Empty);
			this.m_BuyButton.SetActive(true);
			this.m_BuyButton.transform.localPosition = this.m_ButtonPosition[(int)type];
			this.m_NotBuyButton.SetActive(false);
			this.m_PriceText.gameObject.SetActive(true);
			this.m_Price = GameController.GetCoinPrice(item);
			this.m_PriceText.SetText(this.m_Price.ToString());
			this.m_NameText.SetTextByKeyString(itemList.Param[(int)item].ObjectName.ToString(), true, string.Empty);
			this.m_NameText.transform.localPosition = new Vector3(0f, 115f, -2f);
			this.m_IconTexture.gameObject.SetActive(true);
			this.m_IconTexture.color = Color.white;
			SpriteUtility.SetSpriteFromName(this.m_PriceIcon, "Item0401", ItemMaterialType.Default);
			this.m_PriceIcon.scale = new Vector2(1f, 1f);
			this.m_PriceIcon.gameObject.SetActive(true);
			this.m_ExtendShopIcon.gameObject.SetActive(false);
			SpriteUtility.SetItemSprite(this.m_IconTexture, item, ItemMaterialType.Default);
			float size = 0f;
			float scale = 0f;
			// Uses the same 180-unit fit as the FIRST branch, but without the per-item scale
			// overrides or the AX10/PICKAX10 sprite substitution.
			if (this.m_IconTexture.width - this.m_IconTexture.height < 0f)
			{
				size = this.m_IconTexture.height;
			}
			else
			{
				size = this.m_IconTexture.width;
			}
			scale = 180f / size;
			this.m_IconTexture.scale = new Vector2(scale, scale);
			ItemIconOptionCheck(this.m_ItemOptions, this.m_IconTexture, item, this);
		}
		// Uses the final m_Price, so the NYANKO and EXTENDSHOP overrides count. A negative price
		// includes its minus sign in the length, and nine or more characters match no case,
		// leaving the icon where it was.
		int digits = this.m_Price.ToString().Length;
		switch (digits)
		{
		case 1:
			this.m_PriceIcon.transform.localPosition = this.m_PricePosition[digits - 1];
			break;
		case 2:
			this.m_PriceIcon.transform.localPosition = this.m_PricePosition[digits - 1];
			break;
		case 3:
			this.m_PriceIcon.transform.localPosition = this.m_PricePosition[digits - 1];
			break;
		case 4:
			this.m_PriceIcon.transform.localPosition = this.m_PricePosition[digits - 1];
			break;
		case 5:
			this.m_PriceIcon.transform.localPosition = this.m_PricePosition[digits - 1];
			break;
		case 6:
			this.m_PriceIcon.transform.localPosition = this.m_PricePosition[digits - 1];
			break;
		case 7:
			this.m_PriceIcon.transform.localPosition = this.m_PricePosition[digits - 1];
			break;
		case 8:
			this.m_PriceIcon.transform.localPosition = this.m_PricePosition[digits - 1];
			break;
		}
		// Runs after both branches, so the badges always reflect the current item.
		this.OptionCheck(item);
		// Runs last, so its formatted text overrides every intro text set above, including the
		// NYANKO, EXTENDSHOP and InBox wording. The format string from GameString is filled with a
		// value from EventController.
		if (itemList.Param[(int)item].CopyRight)
		{
			this.m_CopyRightText.gameObject.SetActive(true);
			this.m_CopyRightText.SetTextByKeyString("COPYRIGHT_PEANUTS", true, string.Empty);
			this.m_AkindoText.SetText(string.Format(GameString.GetString("AKINDO_PURCHASE_TEXT3", false, true), EventController.SNOOPY_DECOPARTS_END_DATE));
		}
		else
		{
			this.m_CopyRightText.gameObject.SetActive(false);
		}
	}

	public void OptionCheck(ItemList item)
	{
		// All three badges are hidden first so badges from the previously shown item don't remain.
		// Each flag then enables its own badge independently, so several can show together.
		this.m_OptionInvolvedWithCat.SetActive(false);
		this.m_OptionSoundDecoParts.SetActive(false);
		this.m_OptionTileDecoParts.SetActive(false);
		if (GameController.sInstance.m_ItemList.Param[(int)item].InvolvedWithCatFalg)
		{
			this.m_OptionInvolvedWithCat.SetActive(true);
			this.m_OptionInvolvedWithCatText.SetTextByKeyString("SHOPADDCATTEXT", true, string.Empty);
		}
		if (GameController.sInstance.m_ItemList.Param[(int)item].SoundDecoPartsFalg)
		{
			this.m_OptionSoundDecoParts.SetActive(true);
		}
		if (GameController.sInstance.m_ItemList.Param[(int)item].TileDecoPartsFlag)
		{
			this.m_OptionTileDecoParts.SetActive(true);
		}
	}
}
