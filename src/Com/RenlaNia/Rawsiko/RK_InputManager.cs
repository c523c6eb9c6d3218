using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Com.RenlaNia.Rawsiko
{
    // Parametri dell'evento click
    public class RK_InputEventData
    {
        /// <summary>
        /// Only r, g and b are zeroed; alpha keeps the default of a new Color, which is also 0.
        /// </summary>
        public RK_InputEventData()
        {
            PickedEntityColor.r = PickedEntityColor.g = PickedEntityColor.b = 0;
        }
        public Color PickedEntityColor;
    }

    // Parametri generici di ritorno di eventi
    public class RK_OutputEventData
    {
        public RK_OutputEventData()
        {
            GenericStringOuput = "";
        }
        public string GenericStringOuput;
    }

    // Gestore delle azioni da intraprendere in corrispondenza di un evento.
    public class RK_InputManager : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
    {
        #region Public Fields
        public Canvas CanvasParent;

        public GameObject _RKUI_ActionTool;

        public Text _RKUI_Text;

        public GameObject _RKUI_ActionToolPanel;

        public Text Resolution;

        public Text _RKUI_AppVersion;

        public bool CanvasModeOverlay;
        
        #endregion

        #region Private Fields

        private RK_InputEventData m_InputEventData;
        private RK_OutputEventData m_OutputEventData;
        private Vector3 mousePos;
        #endregion

        #region Private Methods

        // Start is called before the first frame update
        void Start()
        {
            m_InputEventData = new RK_InputEventData();
            m_OutputEventData = new RK_OutputEventData();

            _RKUI_ActionToolPanel.SetActive(false);
            _RKUI_AppVersion.text = "v" + Application.version;
        }

        // Update is called once per frame
        void Update()
        {
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // Only logs; map actions are handled on pointer up, not here.
            if (eventData.clickCount == 2)
                Debug.Log("double click");
        }

        public void OnPointerDown(PointerEventData eventData)
        {
        }

        /// <summary>
        /// Drags, scrolls and non-left buttons are ignored before any sound or match call, so only
        /// a plain left tap reaches the match.
        /// </summary>
        public void OnPointerUp(PointerEventData eventData)
        {
            RK_RV rv = RK_RV.Unknown;

            // If it's dragging is not a click event
            if (eventData.dragging)
            {
                return;
            }
            // Dragging indicato per la versione 3.8 di unity
            if (eventData.IsScrolling())
            {
                return;
            }
            // Se è stato premuto il tasto di un mouse diverso dal primario non c'è da fare niente
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }

            // Runs for every accepted tap, even one that hits no tagged element.
            RK_SoundManager.Instance.ResetMusicVolume();
            // A release over no element has nothing to act on.
            if (eventData.pointerCurrentRaycast.gameObject == null)
                return;

            #region Case Click on map
            // Note: Continent and Territory tags must be available also at main menu
            // i.e. the element must have no deactivated any parent element 
            if (eventData.pointerCurrentRaycast.gameObject.tag == "RK_TagContinent")
            {
                rv = RK_GameManager.Instance.GameMatch.OnPointerUp(eventData, m_InputEventData, m_OutputEventData);
            }

            // se il territorio è stato selezionato
            if (eventData.pointerCurrentRaycast.gameObject.tag == "RK_TagTerritory")
            {
                // Alpha below 0.5 means a transparent pixel outside any territory, so the match is
                // not called and rv stays Unknown, which plays no sound.
                Color pixelColor = PointToPickMultiRes(eventData);
                if (pixelColor.a < 0.5f)
                {
                    _RKUI_Text.text = I2.Loc.ScriptLocalization.IM_EMPTYTERRITORY;
                }
                else
                {
                    // The picked colour is what the match uses to identify the territory, so it
                    // must be stored before OnPointerUp.
                    m_InputEventData.PickedEntityColor = pixelColor;
                    rv = RK_GameManager.Instance.GameMatch.OnPointerUp(eventData, m_InputEventData, m_OutputEventData);

                    // The match fills GenericStringOuput during OnPointerUp, so this must follow
                    // that call.
                    _RKUI_Text.text = CompleteDescription(eventData.pointerCurrentRaycast.gameObject.tag, m_OutputEventData.GenericStringOuput);
                }
            }
            #endregion

            #region Case Click on materials

            // Indipendentemente dal materiale scelto si imposta la variabile di ritorno ad OK
            if (eventData.pointerCurrentRaycast.gameObject.tag == "RK_Materials_" + "Europe" ||
                       eventData.pointerCurrentRaycast.gameObject.tag == "RK_Materials_" + "Africa" ||
                       eventData.pointerCurrentRaycast.gameObject.tag == "RK_Materials_" + "Asia" ||
                       eventData.pointerCurrentRaycast.gameObject.tag == "RK_Materials_" + "NorthAmerica" ||
                       eventData.pointerCurrentRaycast.gameObject.tag == "RK_Materials_" + "SouthAmerica" ||
                       eventData.pointerCurrentRaycast.gameObject.tag == "RK_Materials_" + "Oceania")
            {
                rv = RK_GameManager.Instance.GameMatch.OnPointerUp(eventData, m_InputEventData, m_OutputEventData);
                _RKUI_Text.text = CompleteDescription(eventData.pointerCurrentRaycast.gameObject.tag, eventData.pointerCurrentRaycast.gameObject.name);
            }
            #endregion

            // Result sounds play only in these phases; in any other phase a tap gives no audio
            // feedback.
            switch (RK_GameManager.Instance.GameMatch.GameMatchStatus.CurrentPhase)
            {
                case RK_MATCHPHASE.Combat:
                case RK_MATCHPHASE.Reinforcements:
                case RK_MATCHPHASE.UseIncomeUnits:
                case RK_MATCHPHASE.MonopolyStranglehold:
                case RK_MATCHPHASE.Watching:
                    switch (rv)
                    {
                        case RK_RV.OK:
                            RK_SoundManager.Instance.Play(RK_SOUNDS._01_Success);
                            break;
                        case RK_RV.Fail:
                            RK_SoundManager.Instance.Play(RK_SOUNDS._02_Fail);
                            break;
                        case RK_RV.Wrong:
                            RK_SoundManager.Instance.Play(RK_SOUNDS._04_WrongOperation);
                            break;
                        case RK_RV.ActionSucceded:
                            RK_SoundManager.Instance.Play(RK_SOUNDS._11_SuccededAction);
                            break;
                        case RK_RV.ActionFailed:
                            RK_SoundManager.Instance.Play(RK_SOUNDS._12_FailedAction);
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
        }


        // Metodo che converte le coordinate del click sull'immagine in valori di texture
        private Color PointToPickMultiRes(PointerEventData eventData)
        {

            // Set to true to trace each step of the screen-to-texture conversion in the console.
            bool log = false;

            float screenScaleX = CanvasParent.transform.localScale.x; // Screen scale changes during plot
            float screenScaleY = CanvasParent.transform.localScale.y; // Screen scale changes during plot
            if (log)
                Debug.Log("Canvas Scale: " + screenScaleX.ToString() + " | " + screenScaleY.ToString());

            RectTransform mapLocalRect = eventData.pointerCurrentRaycast.gameObject.GetComponent<RectTransform>();
            RectTransform mapRect = eventData.pointerCurrentRaycast.gameObject.GetComponentInParent<RectTransform>();
            if (log)
                Debug.Log("mapLocalRect: " + mapLocalRect.rect.ToString() + "    mapRect: " + mapRect.rect.ToString());

            Image img= eventData.pointerCurrentRaycast.gameObject.GetComponent<Image>();


            // Ratio of screen width to the map's on-canvas width, used to find the height the map
            // fills when scaled to full width.
            float scaleFactor = Screen.width / (mapLocalRect.rect.width * screenScaleX);
            // Calculation of the virtual dimension of the screen respect to 1080 -2560 reference resolution
            float virtualScreenHeight = mapLocalRect.rect.height * screenScaleY * scaleFactor;
            // the difference between the actual height of the reference calculate above and the real UI screen height divided by 2
            float TopBottomBandHeight = (Screen.height - virtualScreenHeight) / 2f;
            // Clamped to 0 so a map taller than the screen yields no band to subtract.
            TopBottomBandHeight = (TopBottomBandHeight < 0 ? 0 : TopBottomBandHeight);
            // That value is equal to the screen height (Screen.height) if all screen is covered. The fact that from here forward you must subtract from Y this value (as it was calculated in single resolution case) is equivalent as replacing "Screen.height" with this value
            float virtualScreenHeight2 = Screen.height - (Screen.height - virtualScreenHeight);

            if (log)
                Debug.Log("TopBottomBandHeight: " + TopBottomBandHeight.ToString() + " Virtual Screen: W:" + Screen.width.ToString() + " H:" + virtualScreenHeight2.ToString());


            // Corrected pointer position basing on virtualScreen normalized scale (because we need the position related to virtual screen now)
            // Position of touch inside virtual screen
            Vector2 screenPointCorrected = new Vector2(eventData.pressPosition.x, eventData.pressPosition.y - TopBottomBandHeight);

            // Position of touch inside the map image
            float coordTexW = screenPointCorrected.x / Screen.width * (mapLocalRect.rect.width * screenScaleX);
            // Y is scaled against the virtual height, not Screen.height, so letterbox bands do not
            // shift the pick.
            float coordTexH = screenPointCorrected.y / virtualScreenHeight2 * (mapLocalRect.rect.height * screenScaleY);
            Vector2 localPoint = new Vector2(coordTexW, coordTexH);

            if (log)
                Debug.Log("PressPosition: " + eventData.pressPosition.ToString() + " CorrectedPressPosition: " + screenPointCorrected.ToString() + " Local Map Position: " + localPoint.ToString());

            // The two canvas modes differ in where the origin sits: without overlay the point is
            // shifted to centre origin, with overlay the translation is shifted instead.
            if (CanvasModeOverlay == false)
            {
                localPoint.x -= mapRect.rect.width * screenScaleX / 2f;
                localPoint.y -= mapRect.rect.height * screenScaleY / 2f;
            }

            if (log) 
                Debug.Log("PressPosition: " + eventData.pressPosition.ToString() + "  Local Position (Normalized): " + localPoint.ToString()); 

            Vector3 mapScale = eventData.pointerCurrentRaycast.gameObject.transform.lossyScale;
            if (log)
                Debug.Log("MapScale: " + mapScale.ToString());
            float scaledWidth = mapScale.x * mapRect.rect.width;
            float scaledHeight = mapScale.y * mapRect.rect.height;

            Vector3 translation = eventData.pointerCurrentRaycast.gameObject.transform.position;
            if (log)
                Debug.Log("Translation: " + translation.ToString());
            // With Upper-left-origined world coordinate system, it's needed to translate the coordinate system to the center of the upper-left image corner
            // The game object has an upper-left origined world coordinate system. Here we fix that problem
            if (CanvasModeOverlay)
            {
                translation.x-= mapRect.rect.width * screenScaleX / 2f;
                translation.y-= mapRect.rect.height * screenScaleY / 2f;
            }
            if (log)
                Debug.Log("TrasWidth: " + translation.x.ToString() + " TrasHeight: " + translation.y.ToString() + " ScaledWidth: " + scaledWidth.ToString() + " ScaledHeight: " + scaledHeight.ToString());

            // set the origin at center of image, and fix the origin system to the up left corner of image, in order to calculate p and q with origin setted at this point
            float coordWTranslated = localPoint.x + (scaledWidth / 2f - translation.x);
            // Moves the origin to the image corner; for example, a point at the centre gives
            // scaledWidth / 2 and normalizes to 0.5 below.
            float coordHTranslated = localPoint.y + (scaledHeight / 2f - translation.y);
            if (log)
                Debug.Log("Scaled Translated Size: " + coordWTranslated.ToString() + " | " + coordHTranslated.ToString());

            // calculate normalized point coordinates in texture
            float coordTexWNormalized = coordWTranslated / scaledWidth;
            // A zero width or height here divides by zero; the result must fall in 0..1 to land
            // inside the texture.
            float coordTexHNormalized = coordHTranslated / scaledHeight;

            // get non-normalized texture coordinates 
            float coordTexW_X = coordTexWNormalized*mapRect.rect.width;
            // Texture pixels are assumed to match rect size in units; a texture of another
            // resolution would be sampled at wrong positions.
            float coordTexH_Y = coordTexHNormalized*mapRect.rect.height;

            if (log)
                Debug.Log("coordTexWNormalized " + coordTexWNormalized.ToString() + " coordTexHNormalized " + coordTexHNormalized.ToString() +  " coordTexW: " + coordTexW_X.ToString() + " coordTexH: " + coordTexH_Y.ToString());

            // Needs the Image's mainTexture to be a readable Texture2D.
            Color pixelColor = (img.mainTexture as Texture2D).GetPixel(Mathf.RoundToInt(coordTexW_X), Mathf.RoundToInt(coordTexH_Y));

            if (log)
                Debug.Log("Color: " + pixelColor.ToString());
            return pixelColor;
        }

        /// <summary>
        /// Returns an empty string for any tag other than territory or one of the six material
        /// tags.
        /// </summary>
        public string CompleteDescription(string tag, string name)
        {
            string outputtext = "";
            if ("RK_TagTerritory" == tag)
            {
                outputtext = name;
            }
            if (tag ==
                       "RK_Materials_" + "Europe" ||
                       tag == "RK_Materials_" + "Africa" ||
                       tag == "RK_Materials_" + "Asia" ||
                       tag == "RK_Materials_" + "NorthAmerica" ||
                       tag == "RK_Materials_" + "SouthAmerica" ||
                       tag == "RK_Materials_" + "Oceania")
            {
                RK_Material.GetContinentIDByTag(tag);
                string compName = RK_Material.GetCompleteName(name);
                // Shown as the short name in brackets followed by its full name.
                outputtext = "[" + name + "] " + compName;
            }
            return outputtext;
        }

        #endregion
    }
}
