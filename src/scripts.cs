using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;

/// <summary>
/// Holds per-weapon settings and the fire helpers for the flamethrower and rocket variants.
/// ApplySettings copies shake and damage onto the shared CameraShaker and FPS player. The Bazooka
/// and Flamethrower flags are not read by the methods shown here.
/// </summary>
public class Weapon : MonoBehaviour
{
public EZCameraShake.CameraShaker cameraShaker;
public FPS Player;
public Vector3 shake; 
public int damage;
public float hitDistance = 100.0f;//Дальность стрельбы патронов

[Header("RPG-7")]
public bool Bazooka;
public GameObject RocketObj;
[Header("FLAMETHROWER")]
public bool Flamethrower;
public ParticleSystem Flame;

/// <summary>
/// Starts the flame particles and sets the attached FlamethrowerScript to change its volume with
/// volumeWay 1. EndFlame is the counterpart with volumeWay -1. Both need a FlamethrowerScript on
/// the Flame object, or GetComponent returns null and the assignment throws.
/// </summary>
public void FlamethrowerVoid()
{
Flame.Play();
Flame.gameObject.GetComponent<FlamethrowerScript>().changeVolume=true;
Flame.gameObject.GetComponent<FlamethrowerScript>().volumeWay=1;
}
public void EndFlame()
{
Flame.Stop();
Flame.gameObject.GetComponent<FlamethrowerScript>().changeVolume=true;
Flame.gameObject.GetComponent<FlamethrowerScript>().volumeWay=-1;
}

public void Rocket()
{
// Spawns the rocket and places it 0.2 units along this weapon's local X axis, with the weapon's
// rotation.
GameObject a = Instantiate(RocketObj, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
// Parenting lets localPosition and localRotation place the rocket relative to the weapon.
// Unparenting afterwards keeps that world pose, so the rocket no longer follows the weapon once
// launched.
a.transform.parent = transform;
a.transform.localPosition = new Vector3(0.2f,0.0f,0.0f);
a.transform.localRotation = Quaternion.identity;
a.transform.parent = null;
// The Bazooka script and physics are switched on only after placement. The push of 1000 is along
// the rocket's local X axis, the same axis as the spawn offset.
a.GetComponent<Bazooka>().enabled = true;
a.GetComponent<Rigidbody>().isKinematic = false;
a.GetComponent<Rigidbody>().AddRelativeForce(1000f,0f,0f);
}

/// <summary>
/// Pushes this weapon's camera shake and damage into the shared shaker and player. Nothing else in
/// this class does that, so it has to run whenever this weapon becomes the active one.
/// </summary>
public void ApplySettings()
{
cameraShaker.DefaultRotInfluence = shake;
Player.damage = damage;
}
}
//------------------------------------------------------------------------------IAP-Billing-system---------------------------------------------------------------------------
public class Purchaser : MonoBehaviour, IStoreListener
{
/// <summary>
/// These are the product IDs registered with the store. ProcessPurchase matches purchases against
/// the same strings with an ordinal comparison, so they must equal the store's IDs exactly.
/// </summary>
public static string ticket = "ticket";
public static string dollars5k = "5k";
public static string dollars20k = "20k";
public static string dollars80k = "80k";
/// <summary>
/// These are results for other scripts. ProcessPurchase assigns the granted amount, not adds it,
/// and sets paid; this class never resets setTicket or setMoneyValue.
/// </summary>
public int setTicket;
public int setMoneyValue;
public bool paid;

/// <summary>
/// Static, so every Purchaser instance shares one store connection, and Start initializes only
/// while it is still null.
/// </summary>
private static IStoreController m_StoreController;          // The Unity Purchasing system.
private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";
private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";

void Start()
{
if (m_StoreController == null)
{
InitializePurchasing();
}
}

/// <summary>
/// Registers all four products as consumables and starts asynchronous initialization. The outcome
/// arrives later through OnInitialized or OnInitializeFailed, and purchases before then only log
/// "Not initialized".
/// </summary>
public void InitializePurchasing() 
{
if (IsInitialized())
{return;}
var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
builder.AddProduct(ticket, ProductType.Consumable);
builder.AddProduct(dollars5k, ProductType.Consumable);
builder.AddProduct(dollars20k, ProductType.Consumable);
builder.AddProduct(dollars80k, ProductType.Consumable);

UnityPurchasing.Initialize(this, builder);
}

private bool IsInitialized()
{
// OnInitialized sets both references together, so either one being null means initialization has
// not completed.
return m_StoreController != null && m_StoreExtensionProvider != null;
}

// This is the way the player can press a button on the screen to make purchase of a product.
public void BuyTicket()
{
// Cleared before each request, so anything polling paid sees true only after ProcessPurchase
// grants this new purchase.
paid = false;
BuyProductID(ticket);
}
public void Buy5k()
{
paid = false;
BuyProductID(dollars5k);
}
public void Buy20k()
{
paid = false;
BuyProductID(dollars20k);
}
public void Buy80k()
{
paid = false;
BuyProductID(dollars80k);
}
private void BuyProductID(string productId)
{
if (IsInitialized())
{
// Returns null for an ID that was not added to the builder in InitializePurchasing.
Product product = m_StoreController.products.WithID(productId);

if (product != null && product.availableToPurchase)
{
Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
// The result arrives later through ProcessPurchase on success or OnPurchaseFailed otherwise.
m_StoreController.InitiatePurchase(product);
}
else
{
Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
}
}
else
{
Debug.Log("BuyProductID FAIL. Not initialized.");
}
}

// Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. Apple currently requires explicit purchase restoration for IAP.
public void RestorePurchases()
{
// If Purchasing has not yet been set up ...
if (!IsInitialized())
{
Debug.Log("RestorePurchases FAIL. Not initialized.");
return;
}

// If we are running on an Apple device ... 
if (Application.platform == RuntimePlatform.IPhonePlayer || 
Application.platform == RuntimePlatform.OSXPlayer)
{
Debug.Log("RestorePurchases started ...");

// Fetch the Apple store-specific subsystem.
var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
// Restored transactions are delivered again through ProcessPurchase. This callback only reports
// whether the restore request itself succeeded.
apple.RestoreTransactions((result) => {
Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
});
}
else
{
Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
}
}

//  ------------------------------------------------------------------------------------------------------------------IStoreListener--------------------------

public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
{
Debug.Log("OnInitialized: PASS");

// Storing both references is what makes IsInitialized true and unlocks BuyProductID and
// RestorePurchases.
m_StoreController = controller;
m_StoreExtensionProvider = extensions;
}

public void OnInitializeFailed(InitializationFailureReason error)
{
Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
}

public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
{
// Example: a "20k" purchase misses the ticket branch and sets setMoneyValue to 20000. A second
// pack bought before another script reads the value overwrites it.
if (String.Equals(args.purchasedProduct.definition.id, ticket, StringComparison.Ordinal))
{
Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
setTicket = 1;
paid = true;
}
else if (String.Equals(args.purchasedProduct.definition.id, dollars5k, StringComparison.Ordinal))
{
Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
setMoneyValue = 5000;
paid = true;
}
else if (String.Equals(args.purchasedProduct.definition.id, dollars20k, StringComparison.Ordinal))
{
Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
setMoneyValue = 20000;
paid = true;
}
else if (String.Equals(args.purchasedProduct.definition.id, dollars80k, StringComparison.Ordinal))
{
Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
setMoneyValue = 80000;
paid = true;
}
else 
{
Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
}
// Complete is returned for every product, unrecognized ones included, so the store treats each
// consumable as delivered and does not send it again.
return PurchaseProcessingResult.Complete;
}

public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
{
// Logs the store-specific ID rather than definition.id, so the text can differ from the IDs
// defined above.
Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
}
}
//-------------------------------------------------------------------------Арена--------------------------------------------------------------------------------------
public class ArenaTransfer : MonoBehaviour {
public GameObject ArenaUI;
public GameObject CaseClose;
public GameObject CaseOpen;
public Text countTickets;

/// <summary>
/// Unity calls this when the mouse is released over the same collider it was pressed on. It opens
/// the arena panel and shows either the closed or the open case depending on the stored ticket
/// count.
/// </summary>
public void OnMouseUpAsButton()
{
ArenaUI.SetActive(true);
GameObject.Find("PlusMoney").SetActive(false);

// The check short-circuits: with no "Ticket" key in PlayerPrefs, Encrypt.GetInt is never called
// and the closed case is shown.
if(PlayerPrefs.HasKey("Ticket")==false||Encrypt.GetInt("Ticket")==0)
{
CaseClose.SetActive(true);
CaseOpen.SetActive(false);
}
else
{
// Example: 3 stored tickets display as "x3".
countTickets.text="x"+Encrypt.GetInt("Ticket").ToString();
CaseClose.SetActive(false);
CaseOpen.SetActive(true);
}
}
public void ReadyToGo()
{
// Same hand-off to the menu as ChooseLevel, but with the level name "Arena"; the camera is then
// moved to a fixed pose.
GameObject.Find("Canvas").GetComponent<MenuController>().ChoosenLevel = "Arena";
GameObject.Find("Canvas").GetComponent<MenuController>().ChooseWeaponVoid();
GameObject.Find("Main Camera").transform.position = new Vector3(0.0f, -0.12f, -4.13f);
GameObject.Find("Main Camera").transform.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
}
}
//--------------------------------------------------------------------------BUTTON-BUY-------------------------------------------------------------------------------
public class BUYScript : MonoBehaviour {
public int numberOfWeapon;
public Text textBuy;
public int cost;
public bool hand;
public GameObject IAP;

/// <summary>
/// Refreshes the label on first start and on every re-enable, so it reflects money or slots that
/// changed while the button was hidden.
/// </summary>
void Start()
{
UpdateButton();
}
void OnEnable()
{
UpdateButton();
}

/// <summary>
/// If the weapon is owned, the label reads EQUIP when there is a free slot and the weapon is not
/// equipped. Otherwise it reads "No place" and/or "in use". If the weapon is not owned, the label
/// shows the price. hand selects the single hand slot (ThirdWeapon) instead of the first and second
/// slots.
/// </summary>
public void UpdateButton()
{
if(hand==false)
{
// When there is no slot and the weapon is already equipped, both setters run and "in use", written
// last, is what remains.
if(WeaponBought()==true){if(HaveSpace()!=0&&alreadyEquiped()==0){EquipText();}else{if(HaveSpace()==0){NoPlaceText();}if(alreadyEquiped()!=0){alreadyEquipedText();}}}
else if(enoughMoney()==true) {SetCostText();}else{notEnoughText();}
}
else
{
if(WeaponBought()==true){if(HaveSpaceHand()!=0&&alreadyEquipedHand()==0){EquipText();}else{if(HaveSpaceHand()==0){NoPlaceText();}if(alreadyEquipedHand()!=0){alreadyEquipedText();}}}
else if(enoughMoney()==true) {SetCostText();}else{notEnoughText();}
}
}

/// <summary>
/// Follows the same decision tree as UpdateButton but acts on it: it equips, buys when the balance
/// suffices, or opens the IAP panel when it does not.
/// </summary>
public void BuyOrEquip()
{
if(hand==false)
{
if(WeaponBought()==true){if(HaveSpace()!=0&&alreadyEquiped()==0){Equip();}else{if(HaveSpace()==0){NoPlaceText();}if(alreadyEquiped()!=0){alreadyEquipedText();}}}
else if(enoughMoney()==true) {SetCostText();Buy();}else{notEnoughText();IAP.SetActive(true);}
}
else
{
if(WeaponBought()==true){if(HaveSpaceHand()!=0&&alreadyEquipedHand()==0){EquipHand();}else{if(HaveSpaceHand()==0){NoPlaceText();}if(alreadyEquipedHand()!=0){alreadyEquipedText();}}}
else if(enoughMoney()==true) {SetCostText();Buy();}else{notEnoughText();IAP.SetActive(true);}
}
}

/// <summary>
/// Ownership is only the presence of the "Weapon"+number key, which Buy writes with the value 1.
/// </summary>
public bool WeaponBought()
{
if(Encrypt.HasKey("Weapon"+numberOfWeapon)==true)
{return true;}
else
{return false;}
}

/// <summary>
/// Returns 1 or 2 for the first empty slot (MenuController marks an empty slot with -1) and 0 for
/// none; callers only test against 0.
/// </summary>
public int HaveSpace()
{
if(GameObject.Find("Canvas").GetComponent<MenuController>().FirstWeapon==-1)
{return 1;}
else if(GameObject.Find("Canvas").GetComponent<MenuController>().SecondWeapon==-1)
{return 2;}
else
{return 0;}
}
public int HaveSpaceHand()
{
if(GameObject.Find("Canvas").GetComponent<MenuController>().ThirdWeapon==-1)
{return 1;}
else
{return 0;}
}
/// <summary>
/// Returns which slot already holds this weapon (1 or 2), or 0; both final branches yield 0.
/// </summary>
public int alreadyEquiped()
{
if(GameObject.Find("Canvas").GetComponent<MenuController>().FirstWeapon==numberOfWeapon)
{return 1;}
else if(GameObject.Find("Canvas").GetComponent<MenuController>().SecondWeapon==numberOfWeapon)
{return 2;}
else if(GameObject.Find("Canvas").GetComponent<MenuController>().FirstWeapon!=numberOfWeapon&&GameObject.Find("Canvas").GetComponent<MenuController>().FirstWeapon!=numberOfWeapon)
{return 0;}
else
{return 0;}
}
public int alreadyEquipedHand()
{
if(GameObject.Find("Canvas").GetComponent<MenuController>().ThirdWeapon==numberOfWeapon)
{return 1;}
else
{return 0;}
}

/// <summary>
/// Relies on the caller having checked enoughMoney. Example: Money 1200 and cost 500 stores 700 and
/// marks the weapon owned.
/// </summary>
public void Buy()
{
int Money = Encrypt.GetInt("Money");
Money -= cost;
Encrypt.SetInt("Money",Money);
Encrypt.SetInt("Weapon"+numberOfWeapon, 1);
UpdateButton();	
}
/// <summary>
/// Fills the first slot before the second. If neither slot is empty, nothing is assigned, but the
/// label still changes.
/// </summary>
public void Equip()
{
MenuController controller = GameObject.Find("Canvas").GetComponent<MenuController>();
if(controller.FirstWeapon==-1)
{
controller.FirstWeapon=numberOfWeapon;
}
else if(controller.SecondWeapon==-1)
{
controller.SecondWeapon=numberOfWeapon;
}
alreadyEquipedText();
UpdateButton();
}
public void EquipHand()
{
MenuController controller = GameObject.Find("Canvas").GetComponent<MenuController>();
if(controller.ThirdWeapon==-1)
{
controller.ThirdWeapon=numberOfWeapon;
}
alreadyEquipedText();
}

public void SetCostText()
{
// Compares the SystemLanguage enum name. For any language other than English or Russian, the label
// keeps its previous text.
if(Application.systemLanguage.ToString()=="English"){textBuy.text = "BUY $"+cost;}
if(Application.systemLanguage.ToString()=="Russian"){textBuy.text = "КУПИТЬ $"+cost;}
}
public bool enoughMoney()
{
// An equal balance counts as enough: Money 500 and cost 500 returns true.
if (Encrypt.GetInt("Money")>=cost)
{
return true;
}
else
{
return false;
}
}
public void notEnoughText()
{
if (Application.systemLanguage.ToString()=="English"){textBuy.text = "BUY $"+cost;}
if (Application.systemLanguage.ToString()=="Russian"){textBuy.text = "КУПИТЬ $"+cost;}
}
public void EquipText()
{
if (Application.systemLanguage.ToString()=="English"){textBuy.text = "EQUIP";}
if (Application.systemLanguage.ToString()=="Russian"){textBuy.text = "ПРИМЕНИТЬ";}
}
public void NoPlaceText()
{
if (Application.systemLanguage.ToString()=="English"){textBuy.text = "No place";}
if (Application.systemLanguage.ToString()=="Russian"){textBuy.text = "Нет места";}
}
public void alreadyEquipedText()
{
if (Application.systemLanguage.ToString()=="English"){textBuy.text = "in use";}
if (Application.systemLanguage.ToString()=="Russian"){textBuy.text = "ВЗЯТО";}
}
}
//-----------------------------------------------------Choose-Level-----------
public class ChooseLevel : MonoBehaviour {
public int levelNumber;
public Material openMat;
public Material closeMat;
public bool isOpen;

/// <summary>
/// Unlocks are stored as the presence of "Level"+n keys. Level1 is seeded on a fresh install, so
/// the first level always opens. Awake sets isOpen before any click can arrive.
/// </summary>
void Awake () {
string level = "Level" + levelNumber.ToString();
if(Encrypt.HasKey("Level1")==false){Encrypt.SetInt("Level1", 1);}
if(Encrypt.HasKey(level)==true)
{
isOpen=true;
GetComponent<MeshRenderer>().material=openMat;
}
else
{
isOpen=false;
GetComponent<MeshRenderer>().material=closeMat;
}
}	
public void OnMouseUpAsButton()
{
if(isOpen==true)
{
// ChoosenLevel is a string: levelNumber 3 is passed as "3" before weapon selection opens.
GameObject.Find("Canvas").GetComponent<MenuController>().ChoosenLevel = levelNumber.ToString();
GameObject.Find("Canvas").GetComponent<MenuController>().ChooseWeaponVoid();
GameObject.Find("Main Camera").transform.position = new Vector3(0.0f, -0.12f, -4.13f);
GameObject.Find("Main Camera").transform.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
}
}
}
//---------------------------------------------------------------------Новый ежедневный бонус
public class DailyReward : MonoBehaviour {
public int previousDate;                                                // Предыдущая дата входа в игру
public int todaysDate;                                                  // Сегодняшняя дата входа в игру
public int levelOfVisiting;                                             // Цепочка заходов

public Image[] Panels;
public int[] Reward;
public Color WinColor;

public GameObject Rate;

/// <summary>
/// Shows the bonus at most once per day. lastAccess stores the day-of-year of the last shown run,
/// and other runs that day hide the panel at once.
/// </summary>
void Start () {
todaysDate = System.DateTime.Now.DayOfYear;//Сегодняшняя дата
// Seeding lastAccess to yesterday makes the first launch pass the check below.
if(Encrypt.HasKey("lastAccess")==false){Encrypt.SetInt("lastAccess",todaysDate-1);}//На первом входе задаём "lastAccess" вчера

if(Encrypt.GetInt("lastAccess")!=todaysDate) //Если последнего входа небыло сегодня, то:
{
// On a first launch PreviousDate equals today, so the yesterday test fails, the streak becomes 0
// and the panel hides.
if(Encrypt.HasKey("PreviousDate")==false){Encrypt.SetInt("PreviousDate",todaysDate);}//На первом входе задаём "previousDate" сегодня

previousDate=Encrypt.GetInt("PreviousDate");//Получаем дату последнего входа
Encrypt.SetInt("PreviousDate",todaysDate);//Записываем сегодняшнюю дату как дату последнего входа

if(Encrypt.HasKey("levelOfVisiting")){levelOfVisiting=Encrypt.GetInt("levelOfVisiting");}else{levelOfVisiting=0;}//Если входим в первый раз, то отчета это переменной нет, и задается ноль

// Example: PreviousDate 100 and today 101 gives yesterday as 100, so the streak grows by 1; any
// gap resets it to 0.
if(System.DateTime.Now.AddDays(-1).DayOfYear==previousDate){levelOfVisiting++;}else{levelOfVisiting=0;}//Если последний заход в игру был вчера - то увеличим количество заходов в цепочке на 1, если нет обнуляем
// A sixth consecutive day turns 6 into 1, so the streak cycles through 1 to 5.
if(levelOfVisiting>5){levelOfVisiting=1;}//Максимальное количество заходов

Encrypt.SetInt("levelOfVisiting",levelOfVisiting);//Запоминаем количество заходов
Encrypt.SetInt("lastAccess",todaysDate);//Запоминаем, что был вход сегодня, чтобы бонус не показывался при следующем заходе

//Показывем бонус за вход правильный уровень:
if(levelOfVisiting>0)
{
// Day 1 highlights Panels[0], so Panels needs at least five entries.
Panels[levelOfVisiting-1].color = WinColor;
}
else
{
gameObject.SetActive(false);
}
}
else//Если последний заход был сегодня, то ничего не делаем - скрипт не нужен
{
gameObject.SetActive(false);
}
}

public void Collect()//Вызывается кнопкой "Забрать"
{
if(Application.internetReachability!=NetworkReachability.NotReachable)
{
// On streak days 2 to 5, with a network and no "Rated" key, the rating panel is shown alongside
// the reward.
if(levelOfVisiting==2||levelOfVisiting==3||levelOfVisiting==4||levelOfVisiting==5)
{
if(Encrypt.HasKey("Rated")==false)
{
Rate.SetActive(true);
}
}
}

// Streaks 1 to 4 add Reward[streak-1] to Money, so Reward needs four entries. Streak 5 grants one
// ticket instead, and 0 grants nothing.
if(levelOfVisiting>0&&levelOfVisiting!=5)
{
int Balance = Encrypt.GetInt("Money");
Balance+=Reward[levelOfVisiting-1];
Encrypt.SetInt("Money",Balance);
gameObject.SetActive(false);
}
if(levelOfVisiting==5)
{
int Tickets = Encrypt.GetInt("Ticket");
Tickets++;
Encrypt.SetInt("Ticket",Tickets);
gameObject.SetActive(false);
}
}
}
//---------------------------------------------Delete-object-in-time-----------
public class DeleteObjTime : MonoBehaviour {
public float delay;

/// <summary>
/// Counts delay down in fixed-step time, e.g. delay 1 with a 0.02 step deactivates after 50 steps.
/// delay is not restored, so re-enabling the object hides it again on the next step.
/// </summary>
void FixedUpdate () {
delay-=Time.fixedDeltaTime;
if(delay<=0)
{gameObject.SetActive(false);}
}
}
