/*
 * Drives a shop screen from a ToggleGroup: each frame Update finds the toggle that is on and
 * routes it by name to a handler that sets the purchase product id, price and description texts,
 * then spawns a preview object on the canvas. The Create* methods share one slot, shoppingObject
 * and animatorOnScene, so at most one preview is current; a different kind replaces it by setting
 * "End" on the old animator first. Every handler switches its toggle back off, so one click is
 * handled once. GetComponentsInit in Start must run first, since every handler uses the references
 * and positions it caches.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ToggleManager : MonoBehaviour {

    /// <summary>
    /// The ToggleGroup on this same object; its active toggle picks which shop item is shown.
    /// </summary>
    ToggleGroup toggleManager;
    Toggle toggleBeingUsed;
    string toggleName;

    /// <summary>
    /// Found by the object name "Buy"; handlers write the chosen toggle's name into its productId.
    /// </summary>
    PurchaseScript purchaseButton;

    /// <summary>
    /// Animator of the current preview; null until the first preview is spawned, and that null is
    /// how the Create* methods know no preview exists yet.
    /// </summary>
    Animator animatorOnScene;
    /// <summary>
    /// Holds the replaced preview's animator while its "End" flag is set.
    /// </summary>
    Animator animatorOld;
    /// <summary>
    /// The preview spawned last; its name is checked so picking the same kind again does not spawn
    /// a duplicate.
    /// </summary>
    GameObject shoppingObject;
    /// <summary>
    /// Number of objects tagged "ShopVessel", refreshed at the end of each Update, so handlers see
    /// the previous frame's count.
    /// </summary>
    int counter;

    public GameObject extraVessel;
    public GameObject movingVessel;
    public GameObject slicedVessel;
    public GameObject trampolineVessel;
    public GameObject premium;

    Text priceText;
    Text descriptionText;

    GameObject portalObject;
    GameObject portalEndObject;
    Vector2 portalPos;
    Vector2 portalEndPos;
    /// <summary>
    /// Both mid points share the portal's horizontal midpoint; they differ only in how far below
    /// the portal they sit.
    /// </summary>
    Vector2 portalMidPos;
    Vector2 portalMidAdPos;
    /// <summary>
    /// Parent under which every preview is instantiated.
    /// </summary>
    GameObject mainCanvas;

    /// <summary>
    /// Caches scene references once; Update and every handler rely on them being set.
    /// </summary>
    void Start() {
        GetComponentsInit();
    }

    void Update() {
        if (toggleManager.AnyTogglesOn() == true)
        {
            // AnyTogglesOn was just checked, so GetActive finds a toggle here; if several are on,
            // the first one listed is used.
            toggleBeingUsed = GetActive(toggleManager);
            toggleName = toggleBeingUsed.name;
            // Called every frame while a toggle stays on; handlers reset the toggle, so a
            // recognised toggle runs once per click.
            ToggleCheck();
        }
        // Updated after ToggleCheck, so a preview spawned this frame only counts from the next
        // frame on.
        counter = GameObject.FindGameObjectsWithTag("ShopVessel").Length;
    }

    /// <summary>
    /// Matches the toggle's object name exactly and case-sensitively; a name with no branch does
    /// nothing and leaves the toggle on, so this repeats every frame until another toggle takes
    /// over.
    /// </summary>
    void ToggleCheck() {
        if (toggleName == "extravessel1") {
            ExtraVessel1();
        }
        else if (toggleName == "extravessel2") {
            ExtraVessel2();
        }
        else if (toggleName == "extravessel3") {
            ExtraVessel3();
        }
        else if (toggleName == "movingplatform1") {
            MovingPlatform1();
        }
        else if (toggleName == "movingplatform2") {
            MovingPlatform2();
        }
        else if (toggleName == "movingplatform3") {
            MovingPlatform3();
        }
        else if (toggleName == "slicedplatform1") {
            SlicedPlatform1();
        }
        else if (toggleName == "slicedplatform2") {
            SlicedPlatform2();
        }
        else if (toggleName == "slicedplatform3") {
            SlicedPlatform3();
        }
        else if (toggleName == "trampolineplatform1") {
            TrampolinePlatform1();
        }
        else if (toggleName == "trampolineplatform2") {
            TrampolinePlatform2();
        }
        else if (toggleName == "trampolineplatform3") {
            TrampolinePlatform3();
        }
        else if (toggleName == "package1") {
            Package1();
        }
        else if (toggleName == "package2") {
            Package2();
        }
        else if (toggleName == "package3") {
            Package3();
        }
        else if (toggleName == "premium") {
            Premium();
        }
    }

    /// <summary>
    /// Same pattern as every handler: only when one or fewer "ShopVessel" objects exist are the
    /// product id, price and description set and a preview spawned; the toggle is switched off
    /// either way.
    /// </summary>
    void ExtraVessel1() {
        if (counter <= 1)
        {
            // The toggle's object name doubles as the product id, e.g. "extravessel1".
            purchaseButton.productId = toggleName;
            priceText.text = "Price: $0.99";
            descriptionText.text = "1x Extra Vessel: Used to spawn a platform without ruining your score.";
            CreateEVessel();
        }
        // Switching the toggle off lets AnyTogglesOn return false next frame, so this handler
        // doesn't run again until the toggle is clicked again.
        toggleBeingUsed.isOn = false;
    }

    void ExtraVessel2() {
        if (counter <= 1)
        {
            purchaseButton.productId = toggleName;
            priceText.text = "Price: $1.99";
            descriptionText.text = "2x Extra Vessel: Used to spawn a platform without ruining your score.";
            CreateEVessel();
        }
        toggleBeingUsed.isOn = false;
    }

    void ExtraVessel3() {
        if (counter <= 1)
        {
            purchaseButton.productId = toggleName;
            priceText.text = "Price: $2.99";
            descriptionText.text = "3x Extra Vessel: Used to spawn a platform without ruining your score.";
            CreateEVessel();
        }
        toggleBeingUsed.isOn = false;
    }

    /// <summary>
    /// Spawns the Extra preview at portalMidPos, or, if another kind of preview is current, sets
    /// "End" on the old one and spawns a new one; if the current preview's name already contains
    /// "Extra", nothing happens.
    /// </summary>
    void CreateEVessel() {
        if (animatorOnScene == null) {
            shoppingObject = Instantiate(extraVessel, portalMidPos, transform.rotation, mainCanvas.transform);
            // Anchors span the full width at mid-height of the parent.
            shoppingObject.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0.5f);
            shoppingObject.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0.5f); //To make sure it's positioned right inside the canvas.
            // Reapplies the world position after the anchors change, since new anchors can move
            // the rect relative to where Instantiate placed it.
            shoppingObject.transform.position = portalMidPos;
            animatorOnScene = shoppingObject.GetComponent<Animator>();
        }
        else {
            // Name check on the current preview decides replacement, e.g. a current "Moving"
            // preview is ended and replaced, while a current "Extra" preview is kept.
            if (!shoppingObject.name.Contains("Extra")) {
                animatorOld = animatorOnScene;
                // Only the flag is set here; animatorOld is not read again in this class.
                animatorOld.SetBool("End", true);
                shoppingObject = Instantiate(extraVessel, portalMidPos, transform.rotation, mainCanvas.transform);
                shoppingObject.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0.5f);
                shoppingObject.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0.5f); //To make sure it's positioned right inside the canvas.
                shoppingObject.transform.position = portalMidPos;
                animatorOnScene = shoppingObject.GetComponent<Animator>();
            }                       
        }       
    }

    void MovingPlatform1() {
        if (counter <= 1)
        {
            purchaseButton.productId = toggleName;
            priceText.text = "Price: $0.99";
            descriptionText.text = "1x Moving Vessel: Used to spawn a moving platform.";
            CreateMVessel();
        }
        toggleBeingUsed.isOn = false;
    }

    void MovingPlatform2() {
        if (counter <= 1)
        {
            purchaseButton.productId = toggleName;
            priceText.text = "Price: $1.99";
            descriptionText.text = "2x Moving Vessel: Used to spawn a moving platform.";
            CreateMVessel();
        }
        toggleBeingUsed.isOn = false;
    }

    void MovingPlatform3() {
        if (counter <= 1)
        {
            purchaseButton.productId = toggleName;
            priceText.text = "Price: $2.99";
            descriptionText.text = "3x Moving Vessel: Used to spawn a moving platform.";
            CreateMVessel();
        }
        toggleBeingUsed.isOn = false;
    }

    /// <summary>
    /// Same flow as CreateEVessel, but for the moving preview and a name check on "Moving".
    /// </summary>
    void CreateMVessel() {
        if (animatorOnScene == null) {
            // On first spawn the object is created at portalPos, then moved to portalMidPos a few
            // lines down, so both branches end at the same spot.
            shoppingObject = Instantiate(movingVessel, portalPos, transform.rotation, mainCanvas.transform);
            shoppingObject.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0.5f);
            shoppingObject.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0.5f); //To make sure it's positioned right inside the canvas.
            shoppingObject.transform.position = portalMidPos;
            animatorOnScene = shoppingObject.GetComponent<Animator>();
        }
        else {
            if (!shoppingObject.name.Contains("Moving")) {
                animatorOld = animatorOnScene;
                animatorOld.SetBool("End", true);
                shoppingObject = Instantiate(movingVessel, portalMidPos, transform.rotation, mainCanvas.transform);
                shoppingObject.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0.5f);
                shoppingObject.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0.5f); //To make sure it's positioned right inside the canvas.
                shoppingObject.transform.position = portalMidPos;
                animatorOnScene = shoppingObject.GetComponent<Animator>();
            }           
        }
    }

    void SlicedPlatform1() {
        if (counter <= 1)
        {
            purchaseButton.productId = toggleName;
            priceText.text = "Price: $0.99";
            descriptionText.text = "1x Sliced Vessel: Used to spawn two smaller platforms.";
            CreateSVessel();
        }
        toggleBeingUsed.isOn = false;
    }

    void SlicedPlatform2() {
        if (counter <= 1)
        {
            purchaseButton.productId = toggleName;
            priceText.text = "Price: $1.99";
            descriptionText.text = "2x Sliced Vessel: Used to spawn two smaller platforms.";
            CreateSVessel();
        }
        toggleBeingUsed.isOn = false;
    }

    void SlicedPlatform3() {
        if (counter <= 1)
        {
            purchaseButton.productId = toggleName;
            priceText.text = "Price: $2.99";
            descriptionText.text = "3x Sliced Vessel: Used to spawn two smaller platforms.";
            CreateSVessel();
        }
        toggleBeingUsed.isOn = false;
    }

    /// <summary>
    /// Same flow for the sliced preview, keyed on "Sliced".
    /// </summary>
    void CreateSVessel() {
        if (animatorOnScene == null) {
            shoppingObject = Instantiate(slicedVessel, portalMidPos, transform.rotation, mainCanvas.transform);
            shoppingObject.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0.5f);
            // anchorMin x of 0.5 makes the anchors cover only the right half of the parent's
            // width, unlike the Extra and Moving previews.
            shoppingObject.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f); //To make sure it's positioned right inside the canvas.
            shoppingObject.transform.position = portalMidPos;
            animatorOnScene = shoppingObject.GetComponent<Animator>();
        }
        else {
            if (!shoppingObject.name.Contains("Sliced")) {
                animatorOld = animatorOnScene;
                animatorOld.SetBool("End", true);
                shoppingObject = Instantiate(slicedVessel, portalMidPos, transform.rotation, mainCanvas.transform);
                shoppingObject.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0.5f);
                shoppingObject.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f); //To make sure it's positioned right inside the canvas.
                shoppingObject.transform.position = portalMidPos;
                animatorOnScene = shoppingObject.GetComponent<Animator>();
            }           
        }
    }

    void TrampolinePlatform1() {
        if (counter <= 1)
        {
            purchaseButton.productId = toggleName;
            priceText.text = "Price: $0.99";
            descriptionText.text = "1x Trampoline Vessel: Used to spawn a jumping platform.";
            CreateTVessel();
        }
        toggleBeingUsed.isOn = false;
    }

    void TrampolinePlatform2() {
        if (counter <= 1)
        {
            purchaseButton.productId = toggleName;
            priceText.text = "Price: $1.99";
            descriptionText.text = "2x Trampoline Vessel: Used to spawn a jumping platform.";
            CreateTVessel();
        }
        toggleBeingUsed.isOn = false;
    }

    void TrampolinePlatform3() {
        if (counter <= 1)
        {
            purchaseButton.productId = toggleName;
            priceText.text = "Price: $2.99";
            descriptionText.text = "3x Trampoline Vessel: Used to spawn a jumping platform.";
            CreateTVessel();
        }
        toggleBeingUsed.isOn = false;
    }

    /// <summary>
    /// Same flow for the trampoline preview, keyed on "Trampoline", with the same half-width
    /// anchors as the sliced preview.
    /// </summary>
    void CreateTVessel() {
        if (animatorOnScene == null) {
            shoppingObject = Instantiate(trampolineVessel, portalMidPos, transform.rotation, mainCanvas.transform);
            shoppingObject.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0.5f);
            shoppingObject.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f); //To make sure it's positioned right inside the canvas.
            shoppingObject.transform.position = portalMidPos;
            animatorOnScene = shoppingObject.GetComponent<Animator>();
        }
        else {
            if (!shoppingObject.name.Contains("Trampoline")) {
                animatorOld = animatorOnScene;
                animatorOld.SetBool("End", true);
                shoppingObject = Instantiate(trampolineVessel, portalMidPos, transform.rotation, mainCanvas.transform);
                shoppingObject.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0.5f);
                shoppingObject.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f); //To make sure it's positioned right inside the canvas.
                shoppingObject.transform.position = portalMidPos;
                animatorOnScene = shoppingObject.GetComponent<Animator>();
            }
        }
    }

    /// <summary>
    /// Sets package texts, then shows one preview chosen at random instead of a fixed kind.
    /// </summary>
    void Package1() {
        if (counter <= 1)
        {
            purchaseButton.productId = toggleName;
            priceText.text = "Price: $1.99";
            descriptionText.text = "1x Power-Up Package: Receive 1 of each Power-Up.";

            // Random.Range with int arguments excludes the upper bound, so dice is 0 to 3 and each
            // of the four previews has a 1 in 4 chance; 3 falls to the final else.
            int dice = Random.Range(0, 4);
            if (dice == 0) {
                CreateEVessel();
            }
            else if (dice == 1)
            {
                CreateMVessel();
            }
            else if (dice == 2)
            {
                CreateSVessel();
            }
            else {
                CreateTVessel();
            }
        }
        toggleBeingUsed.isOn = false;
    }

    /// <summary>
    /// Same as Package1 with its own price and text; the preview is again one random kind.
    /// </summary>
    void Package2()
    {
        if (counter <= 1)
        {
            purchaseButton.productId = toggleName;
            priceText.text = "Price: $2.99";
            descriptionText.text = "2x Power-Up Package: Receive 2 of each Power-Up.";

            int dice = Random.Range(0, 4);
            if (dice == 0)
            {
                CreateEVessel();
            }
            else if (dice == 1)
            {
                CreateMVessel();
            }
            else if (dice == 2)
            {
                CreateSVessel();
            }
            else
            {
                CreateTVessel();
            }
        }
        toggleBeingUsed.isOn = false;
    }

    /// <summary>
    /// Same as Package1 with its own price and text.
    /// </summary>
    void Package3()
    {
        if (counter <= 1)
        {
            purchaseButton.productId = toggleName;
            priceText.text = "Price: $3.99";
            descriptionText.text = "3x Power-Up Package: Receive 3 of each Power-Up.";

            int dice = Random.Range(0, 4);
            if (dice == 0)
            {
                CreateEVessel();
            }
            else if (dice == 1)
            {
                CreateMVessel();
            }
            else if (dice == 2)
            {
                CreateSVessel();
            }
            else
            {
                CreateTVessel();
            }
        }
        toggleBeingUsed.isOn = false;
    }

    /// <summary>
    /// The premium toggle can be made non-interactable in GetComponentsInit when the "Premium" pref
    /// is 1, which stops this handler being reached by a click.
    /// </summary>
    void Premium() {
        if (counter <= 1)
        {
            purchaseButton.productId = toggleName;
            priceText.text = "Price: $2.99";
            descriptionText.text = "Premium: Will help me immensely! :D";
            CreatePremium();
        }
        toggleBeingUsed.isOn = false;
    }

    /// <summary>
    /// Same replace-or-keep flow as the vessel previews, but placed at portalMidAdPos and keyed on
    /// the name "Advertisement".
    /// </summary>
    void CreatePremium() {
        if (animatorOnScene == null) {
            // portalMidAdPos sits 0.8 below the portal, lower than the vessel previews at 0.1
            // below.
            shoppingObject = Instantiate(premium, portalMidAdPos, transform.rotation, mainCanvas.transform);
            shoppingObject.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0.5f);
            shoppingObject.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f); //To make sure it's positioned right inside the canvas.
            shoppingObject.transform.position = portalMidAdPos;
            animatorOnScene = shoppingObject.GetComponent<Animator>();
        }
        else {
            if (!shoppingObject.name.Contains("Advertisement")) {
                animatorOld = animatorOnScene;
                animatorOld.SetBool("End", true);
                shoppingObject = Instantiate(premium, portalMidAdPos, transform.rotation, mainCanvas.transform);
                shoppingObject.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0.5f);
                shoppingObject.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f); //To make sure it's positioned right inside the canvas.
                shoppingObject.transform.position = portalMidAdPos;
                animatorOnScene = shoppingObject.GetComponent<Animator>();
            }
        }
    }

    void GetComponentsInit() {
        toggleManager = GetComponent<ToggleGroup>();
        // GameObject.Find looks up active objects by name only; each named object must exist and
        // carry the component when Start runs.
        purchaseButton = GameObject.Find("Buy").GetComponent<PurchaseScript>();
        priceText = GameObject.Find("PriceText").GetComponent<Text>();
        descriptionText = GameObject.Find("DescriptionText").GetComponent<Text>();
        portalObject = GameObject.Find("Portal").gameObject;
        portalEndObject = GameObject.Find("PortalEnd").gameObject;
        // Only x and y are kept from the portal positions; z is dropped.
        portalPos = new Vector2(portalObject.transform.position.x, portalObject.transform.position.y);
        portalEndPos = new Vector2(portalEndObject.transform.position.x, portalEndObject.transform.position.y);
        // Worked example: Portal at (-2, 3) and PortalEnd at (4, 3) give portalMidPos (1, 2.9)
        // and, below, portalMidAdPos (1, 2.2); the end's y is never used.
        portalMidPos = new Vector2((portalPos.x + portalEndPos.x)/2, portalPos.y - 0.1f);
        portalMidAdPos = new Vector2((portalPos.x + portalEndPos.x) / 2, portalPos.y - 0.8f);
        // The grandparent of this object; previews become its children.
        mainCanvas = transform.parent.transform.parent.gameObject;

        // PlayerPrefs returns 0 when "Premium" was never saved, so the toggle stays usable unless
        // a 1 was stored.
        if (PlayerPrefs.GetInt("Premium", 0) == 1) {
            GameObject.Find("premium").GetComponent<Toggle>().interactable = false; //To make us unable to purchase more than 1 premium.
        }
    }

    /// <summary>
    /// Returns the first toggle the group reports as on.
    /// </summary>
    Toggle GetActive(ToggleGroup aGroup) {
        // return value could be "null". Caller need to check for null.
        IEnumerable<Toggle> activeToggles = aGroup.ActiveToggles();
        // FirstOrDefault yields null when the group has no active toggle.
        return activeToggles.FirstOrDefault<Toggle>();
    }
}
