/*
 * Drives a pre-fight selection screen. It spawns a preview of every character and stage from
 * globalInf, shows one at a time, and writes the chosen fighters and stage back into globalInf.
 * The location and character tabs switch which list the next and previous arrows cycle through.
 * Each arrow press swaps the visible preview and then reapplies the selection. Awake must run Init
 * before ApplyCharLocSelection, since the latter reads the arrays Init builds, and Update shows
 * the button group only while the menu is in its Main state.
 */
using UnityEngine;

public class Selector : MonoBehaviour {
    #region SelectionState

    /// <summary>
    /// Which list the next and previous arrows cycle; None hides both arrows.
    /// </summary>
    public enum SelectionState
    {
        None = 0,
        Location = 1,
        Character = 2
    }

    #endregion

    public GlobalInfo globalInf;

    public Transform point;
    public Transform pointProt;

    public RuntimeAnimatorController anCtrlr;

    public GameObject allButtons;

    public UISprite locButton;
    public UISprite charButton;
    public UISprite nextButton;
    public UISprite previousButton;

    /// <summary>
    /// When true, player 2 is picked at random and may match player 1.
    /// </summary>
    public bool allowSameCharacters;

    public SelectionState activeSelection;

    /// <summary>
    /// Setting this also restyles the tabs: the active tab gets selectedColor, the other
    /// deselectedColor, and the arrows are shown only for Location or Character.
    /// </summary>
    public SelectionState ActiveSelection
    {
        get
        {
            return activeSelection;
        }
        set
        {
            activeSelection = value;
            switch (activeSelection)
            {
                case SelectionState.None:
                    locButton.color = deselectedColor;
                    charButton.color = deselectedColor;
                    nextButton.gameObject.SetActive(false);
                    previousButton.gameObject.SetActive(false);
                    break;
                case SelectionState.Location:
                    nextButton.gameObject.SetActive(true);
                    previousButton.gameObject.SetActive(true);
                    locButton.color = selectedColor;
                    charButton.color = deselectedColor;
                    break;
                case SelectionState.Character:
                    nextButton.gameObject.SetActive(true);
                    previousButton.gameObject.SetActive(true);
                    locButton.color = deselectedColor;
                    charButton.color = selectedColor;
                    break;
                default:
                    Debug.Log("Oshibka Bleat'");
                    break;
            }
        }
    }

    /// <summary>
    /// Prefabs copied from globalInf.characters and globalInf.stages index for index, so an index
    /// here selects the same entry there.
    /// </summary>
    private GameObject[] chars;
    private GameObject[] locations;

    /// <summary>
    /// Spawned previews: charInsts at point follows the selection, charInstsProt at pointProt shows
    /// one random character; both share the indices of chars.
    /// </summary>
    private GameObject[] charInsts;
    private GameObject[] charInstsProt;
    private GameObject[] locInsts;
    private GameObject[] allowedChars;

    /// <summary>
    /// Raw counters that grow or shrink without bound; every read passes through ClampNumberPro to
    /// wrap them into range.
    /// </summary>
    private int selectedChar;
    private int selectedLoc;
    private int shownCharProt;

    private Color selectedColor = Color.white;
    /// <summary>
    /// Same white as selectedColor but at 30% opacity, used to dim the inactive tab.
    /// </summary>
    private Color deselectedColor = new Color(1f, 1f, 1f, 0.3f);

    void Awake()
    {
        Init();
        ApplyCharLocSelection();
    }

    void Start() {

    }
    // Update is called once per frame
    void Update()
    {
        if (NMenu.Instance.State == NMenu.MenuState.Main)
        {
            // Checking activeSelf first avoids calling SetActive every frame when nothing changes.
            if (!allButtons.activeSelf) allButtons.SetActive(true);
        }
        else if(allButtons.activeSelf)  allButtons.SetActive(false);

    }
    #region UI Onclicks

    /// <summary>
    /// Hides the current preview, steps the active list forward and shows the new one; with three
    /// characters and selectedChar 2 it hides index 2, moves to 3 and shows index 0. With None
    /// active only the selection is reapplied.
    /// </summary>
    public void NextBotton()
    {
        SoundPlayer.Instance.PlayClick();
        if (ActiveSelection == SelectionState.Character)
        {
            charInsts[ClampNumberPro(selectedChar, charInsts.Length)].SetActive(false);
            selectedChar += 1;
            charInsts[ClampNumberPro(selectedChar, charInsts.Length)].SetActive(true);
        }
        else if (ActiveSelection == SelectionState.Location)
        {
            locInsts[ClampNumberPro(selectedLoc, locInsts.Length)].SetActive(false);
            selectedLoc += 1;
            locInsts[ClampNumberPro(selectedLoc, locInsts.Length)].SetActive(true);
        }
        ApplyCharLocSelection();
    }
    /// <summary>
    /// Mirror of NextBotton stepping backward; from selectedChar 0 with three characters it moves
    /// to -1, which wraps to index 2.
    /// </summary>
    public void PreviousBotton()
    {
        SoundPlayer.Instance.PlayClick();
        if (ActiveSelection == SelectionState.Character)
        {
            charInsts[ClampNumberPro(selectedChar, charInsts.Length)].SetActive(false);
            selectedChar -= 1;
            charInsts[ClampNumberPro(selectedChar, charInsts.Length)].SetActive(true);
        }
        else if (ActiveSelection == SelectionState.Location)
        {
            locInsts[ClampNumberPro(selectedLoc,locInsts.Length)].SetActive(false);
            selectedLoc -= 1;
            locInsts[ClampNumberPro(selectedLoc,locInsts.Length)].SetActive(true);
        }
        ApplyCharLocSelection();
    }

    /// <summary>
    /// Player 2 is random when duplicates are allowed; otherwise it is the other fighter for two,
    /// or the index saved under "Govno" (default 0, wrapped) for more, the one after player 1's
    /// when that is player 1's own.
    /// </summary>
    public void ApplyCharLocSelection()
    {
        globalInf.p1CharStorage = globalInf.characters[ClampNumberPro(selectedChar, chars.Length)];
        if (allowSameCharacters || globalInf.characters.Length < 2)
        {
            // Random.Range with ints excludes the upper bound, so any index from 0 to count minus
            // one can come up.
            globalInf.p2CharStorage = globalInf.characters[Random.Range(0, chars.Length)];
        }
        else
        {
            if (chars.Length > 1)
            {
                if (chars.Length == 2)
                {
                    // With exactly two characters player 2 is always the one player 1 did not
                    // pick.
                    if (ClampNumberPro(selectedChar, chars.Length) == 0)
                        globalInf.p2CharStorage = globalInf.characters[1];
                    else globalInf.p2CharStorage = globalInf.characters[0];
                }
                else
                {
                    if (PlayerPrefs.HasKey("Govno"))
                    {
                        globalInf.p2CharStorage = globalInf.characters[ClampNumberPro(PlayerPrefs.GetInt("Govno"), chars.Length)];
                    }
                    else globalInf.p2CharStorage = globalInf.characters[0];
                    // Example: three characters, "Govno" holds 2 and player 1 is on 2, so player 2
                    // moves to ClampNumberPro(3, 3) = 0.
                    if (globalInf.p2CharStorage == globalInf.p1CharStorage)
                        globalInf.p2CharStorage = globalInf.characters[ClampNumberPro(selectedChar + 1, chars.Length)];
                }
            }
        }
        // The stage is the one the location preview shows.
        globalInf.selectedStage = globalInf.stages[ClampNumberPro(selectedLoc, locations.Length)];
    }

    #endregion
    #region Aux methods

    /// <summary>
    /// Wraps value into 0..max-1 like a circular index: 5 with max 3 gives 2, 3 with max 3 gives 0,
    /// and -1 with max 3 gives (-1 + 3) % 3 = 2. max must be positive, since a zero max makes the
    /// modulo throw.
    /// </summary>
    int ClampNumberPro(int value, int max)
    {
        if (value < 0 || value >= max)
        {
            if (value > max)
                return value % max;
            return (value % max + max) % max;
        }
        else return value;
    }

    #endregion
    #region UI Onclicks

    /// <summary>
    /// Toggles the location tab: pressing it while active returns to None, otherwise makes Location
    /// active.
    /// </summary>
    public void OnLocButton()
    {
        SoundPlayer.Instance.PlayClick();
        if (ActiveSelection == SelectionState.Location)
        {
            ActiveSelection = SelectionState.None;
        }
        else ActiveSelection = SelectionState.Location;
    }

    public void OnCharButton()
    {
        SoundPlayer.Instance.PlayClick();
        if (ActiveSelection == SelectionState.Character)
        {
            ActiveSelection = SelectionState.None;
        }
        else ActiveSelection = SelectionState.Character;
    }

    #endregion

    void Init()
    {

        chars = new GameObject[globalInf.characters.Length];
        for (int i = 0; i < globalInf.characters.Length; i++)
        {
            chars[i] = globalInf.characters[i].characterPrefab;
        }
        shownCharProt = Random.Range(0, chars.Length);
        // Rerolls until the second preview gets any index other than 4.
        do {
            shownCharProt = Random.Range(0, chars.Length);
        }
        while(shownCharProt == 4);

        locations = new GameObject[globalInf.stages.Length];
        for (int i = 0; i < globalInf.stages.Length; i++)
        {
            locations[i] = globalInf.stages[i].prefab;
        }

        // Setting the property rather than the field also dims both tabs and hides the arrows, so
        // the button sprites must be assigned before Awake.
        ActiveSelection = SelectionState.None;

        charInsts = new GameObject[chars.Length];
        charInstsProt = new GameObject[chars.Length];
        for (int i = 0; i < chars.Length; i++)
        {
            charInsts[i] = Instantiate(chars[i], point.position, point.rotation) as GameObject;
            charInstsProt[i] = Instantiate(chars[i], pointProt.position, pointProt.rotation) as GameObject;
            // Each preview loses its HitBoxesScript and its child Animator is given anCtrlr as
            // controller.
            Destroy(charInsts[i].GetComponentInChildren<HitBoxesScript>());
            charInsts[i].GetComponentInChildren<Animator>().runtimeAnimatorController = anCtrlr;
            Destroy(charInstsProt[i].GetComponentInChildren<HitBoxesScript>());
            charInstsProt[i].GetComponentInChildren<Animator>().runtimeAnimatorController = anCtrlr;
            // Only the preview at selectedChar stays active, which is index 0 on a fresh
            // component.
            if (i != selectedChar)
            {
                charInsts[i].SetActive(false);
            }
            if(i != shownCharProt)
            {
                charInstsProt[i].SetActive(false);
            }
        }

        locInsts = new GameObject[locations.Length];
        for (int i = 0; i < locations.Length; i++)
        {
            locInsts[i] = Instantiate(locations[i], Vector3.zero, Quaternion.identity) as GameObject;
            if (i != selectedChar)
            {
                locInsts[i].SetActive(false);
            }

        }

        // A tab with one option or fewer has nothing to cycle through, so its button is hidden.
        if (charInsts.Length <= 1)
        {
            charButton.gameObject.SetActive(false);
        }

        if (locInsts.Length <= 1)
        {
            locButton.gameObject.SetActive(false);
        }
    }
}
