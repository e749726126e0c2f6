/*
 * Cuts a document image into zones using a colour-coded mask image. Start creates one inactive
 * zone object per colorList entry. SeparateZones hides them and runs BuildZones. BuildZones fits
 * the base image to the layout bounds and gives the mask the same size. Then, for each document
 * element, it finds the mask pixels close to the element's named colour and takes their bounding
 * box. It places and sizes the zone object with the element's index over that box and displays the
 * element through it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ZoneGenerator : MonoBehaviour
{
    public static ZoneGenerator _instance;

    /// <summary>
    /// Finds the instance in the scene on first access, so callers do not depend on this object's
    /// Awake order.
    /// </summary>
    public static ZoneGenerator Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ZoneGenerator>();
            }
            return _instance;
        }
    }

    public Color[] colorList;
    public string[] colorNames;

    public float scaleMult = 0.8f;

    public List<GameObject> zone_objs = new List<GameObject>();

    public Transform parent;
    public GameObject zonePrefab;

    public Texture2D texture2D;

    public Document handledDocument;

    public bool debug;

    public float debug_bar;

    private void Start()
    {
        CreateZones();

        // With debug set, zones are built at once for the first entry of Document.documents.
        if (debug)
        {
            SeparateZones(Document.documents[0]);
        }
    }

    void CreateZones()
    {
        for (int i = 0; i < colorList.Length; i++)
        {
            GameObject obj = Instantiate(zonePrefab, parent);
            obj.name = "Zone : " + i.ToString();
            obj.SetActive(false);
            // BuildZones later takes zone_objs[i] for document element i, so element order maps
            // onto these objects.
            zone_objs.Add(obj);
        }
    }

    public struct Pixel
    {
        public int x, y;

        public Pixel(int _x, int _y)
        {
            x = _x;
            y = _y;
        }
    }

    /// <summary>
    /// Bounding box of one colour's matches. initX and initY are the minimum corner, and width and
    /// height are max minus min, so a single pixel gives 0 by 0.
    /// </summary>
    public struct Zone
    {
        public List<Pixel> pixels;
        public int initX, initY;
        public int width;
        public int height;


    }

    public float colorThreshold = 0.05f;

    public void SeparateZones(Document document)
    {
        handledDocument = document;

        // Hides the previous document's zones before the coroutine places new ones.
        foreach (GameObject obj in zone_objs)
        {
            obj.SetActive(false);
        }
        StartCoroutine(BuildZones());
    }

    public void HideZones()
    {
        foreach (GameObject obj in zone_objs)
        {
            obj.SetActive(false);
        }
    }

    /// <summary>
    /// The image is fitted to maxHeight's height and, if that makes it at least maxWidth wide, its
    /// height is shrunk by maxWidth over its width.
    /// </summary>
    public RectTransform maxHeight;
    public RectTransform maxWidth;

    IEnumerator BuildZones()
    {
        Debug.Log("starting coroutine");
        Image base_image = DisplayDocument.Instance.base_image;
        Image mask_image = DisplayDocument.Instance.mask_image;

        // Both casts need Texture2D textures, and the GetPixel calls below need them readable.
        Texture2D base_Texture = (Texture2D)base_image.mainTexture;
        Texture2D mask_Texture = (Texture2D)mask_image.mainTexture;
        // The previous run's texture is released before it is replaced.
        if (texture2D != null)
        {
            Destroy(texture2D);
        }
        texture2D = new Texture2D(base_Texture.width, base_Texture.height);

        float aspectRatio = (float)base_Texture.width / base_Texture.height;
        base_image.GetComponent<AspectRatioFitter>().aspectRatio = aspectRatio;
        Canvas.ForceUpdateCanvases();


        base_image.rectTransform.sizeDelta = new Vector2(base_image.rectTransform.sizeDelta.x, maxHeight.rect.height);

        if (base_image.rectTransform.sizeDelta.x >= maxWidth.rect.width)
        {
            // A width of 1200, a height of 900 and a maxWidth of 600 give a height of 450.
            float value = ((base_image.rectTransform.sizeDelta.y * maxWidth.rect.width) / base_image.rectTransform.sizeDelta.x);
            base_image.rectTransform.sizeDelta = new Vector2(base_image.rectTransform.sizeDelta.x, value);
        }

        // Each end-of-frame wait lets the fitter and layout apply the new sizes before the next
        // forced update and the rect reads below.
        yield return new WaitForEndOfFrame();

        Canvas.ForceUpdateCanvases();

        // The mask takes the base image's size, so the texel-to-rect conversions below match the
        // displayed image.
        mask_image.rectTransform.sizeDelta = base_image.rectTransform.sizeDelta;

        Debug.Log("updating stuff");
        yield return new WaitForEndOfFrame();

        Canvas.ForceUpdateCanvases();



        yield return new WaitForEndOfFrame();

        for (int i = 0; i < handledDocument.documentElements.Count; i++)
        {
            DocumentElement docElement = handledDocument.documentElements[i];
            string targetColorName = docElement.color_Name;


            // Exact name match, so colorNames must line up with colorList.
            int colorIndex = System.Array.FindIndex(colorNames, x => x == targetColorName);

            // An unknown name logs errors and skips the element, leaving its zone object hidden.
            if (colorIndex < 0)
            {
                Debug.LogError("couldn't find color for color name: " + targetColorName);
                Debug.LogError("doc elementname: " + docElement.associatedText);
                continue;
            }

            Zone zone = new Zone();

            Color targetColor = colorList[colorIndex];

            zone.pixels = new List<Pixel>();
            float mask_RectHeight = mask_image.rectTransform.rect.height;
            float mask_RectWidth = mask_image.rectTransform.rect.width;

            // Scans rows from the bottom (GetPixel's origin), each left to right, so the first
            // match already lies in the lowest row.
            for (int j = 0; j < mask_Texture.height; j++)
            {
                for (int k = 0; k < mask_Texture.width; k++)
                {
                    Color maskColor = mask_Texture.GetPixel(k, j);

                    if (CompareColors(targetColor, maskColor))
                    {
                        // No pixel yet marks an unset start, which is set by the first match.
                        if (zone.pixels.Count == 0)
                        {
                            zone.initX = k;
                            zone.initY = j;
                        }


                        // With initX 10 and width 5, a match at column 7 moves the start to 7 and
                        // widens the box to 8, keeping the right edge at 15.
                        if (k < zone.initX)
                        {
                            // Pixels seen before lie that much farther from the new start.
                            zone.width += zone.initX - k;
                            zone.initX = k;
                        }

                        if (j < zone.initY)
                        {
                            zone.initY = j;
                        }

                        // Otherwise the box grows rightward to the farthest matching column.
                        int width = k - zone.initX;

                        if (width > zone.width)
                        {
                            zone.width = width;
                        }

                        int height = j - zone.initY;

                        if (height > zone.height)
                        {
                            zone.height = height;
                        }


                        Pixel pixel = new Pixel(k, j);
                        zone.pixels.Add(pixel);
                    }
                }
            }

            // No pixel kept counts as no matching pixel.
            if (zone.pixels.Count == 0)
            {
                Debug.Log("didn't find color : " + colorNames[colorIndex]);
                continue;
            }
            // Yields after each element's scan so frames can render between elements.
            yield return new WaitForEndOfFrame();

            GameObject zoneObject = zone_objs[i];

            zoneObject.transform.SetParent(parent);
            zoneObject.SetActive(true);

            DisplayDocomentElement disp = zoneObject.GetComponent<DisplayDocomentElement>();
            disp.Display(docElement);

            RectTransform rectTransform = zoneObject.GetComponent<RectTransform>();


            // With a 1000-pixel-wide mask shown 500 units wide, initX 200 gives an x offset of
            // 100.
            float pos_X = zone.initX * mask_RectWidth / mask_Texture.width;
            float pos_Y = zone.initY * mask_RectHeight / mask_Texture.height;
            rectTransform.anchoredPosition = base_image.rectTransform.anchoredPosition + new Vector2(pos_X, pos_Y);

            // Adds 1 because width and height are max minus min, so a one-pixel zone still spans
            // one texel.
            rectTransform.sizeDelta = new Vector2((zone.width + 1) * mask_RectWidth / mask_Texture.width, (zone.height + 1) * mask_RectHeight / mask_Texture.height);


            Texture2D zoneTexture = new Texture2D(1, 1);
            zoneTexture.SetPixel(0, 0, Color.clear);
            // Sized to the box, cleared to transparent, then filled with base-image pixels at
            // coordinates relative to initX and initY.
            zoneTexture.Reinitialize(zone.width + 1, zone.height + 1);

            zoneTexture.filterMode = FilterMode.Point;

            for (int j = 0; j < zoneTexture.width; j++)
            {
                for (int k = 0; k < zoneTexture.height; k++)
                {
                    zoneTexture.SetPixel(j, k, Color.clear);
                }
            }

            for (int j = 0; j < zone.pixels.Count; j++)
            {
                Pixel pixel = zone.pixels[j];

                Color color = base_Texture.GetPixel(pixel.x, pixel.y);

                int localX = pixel.x - zone.initX;
                int localY = pixel.y - zone.initY;

                zoneTexture.SetPixel(localX, localY, color);
            }

            zoneTexture.Apply();

            // Nothing keeps the zone's texture, so it is released here.
            Destroy(zoneTexture);

            mask_image.gameObject.SetActive(false);
            // SetParent keeps the world position by default, so the placement made under parent
            // carries over to the base image.
            zoneObject.transform.SetParent(base_image.transform);

            yield return new WaitForEndOfFrame();

            zone = new Zone();
        }

    }

    bool CompareColors(Color targetColor, Color maskColor)
    {
        // With colorThreshold 0.05, target red 0.5 matches mask red 0.46 but not 0.44. The mask
        // alpha must also exceed 0.9, so transparent mask pixels never match.
        bool rComp = targetColor.r >= maskColor.r - colorThreshold && targetColor.r <= maskColor.r + colorThreshold;
        bool gComp = targetColor.g >= maskColor.g - colorThreshold && targetColor.g <= maskColor.g + colorThreshold;
        bool bComp = targetColor.b >= maskColor.b - colorThreshold && targetColor.b <= maskColor.b + colorThreshold;


        return rComp && gComp && bComp && (maskColor.a > 0.9f);
    }
}
