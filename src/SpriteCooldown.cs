/*
 * Draws a radial cooldown overlay through OnGUI: a 51 by 51 texture filled with cooldownColor
 * whose pixels are cleared one angular slice at a time. Init records each colored pixel's position
 * and its angle from straight up around the center, sorts them by angle and starts a 1 second
 * cooldown. Each Update while on cooldown, UpdateVariables advances the timer and HideNextSection
 * clears every pixel the sweep has passed. Once all are cleared, a new 3 second cooldown starts.
 */
using UnityEngine;


public class SpriteCooldown : MonoBehaviour
{
    #region Vars

    Texture2D txtr;
    Vector2 txtrCenter;
    Color[] colorMap;
    Pixel[] finalSortedAngleMap;
    Rect rect = new Rect(0f, 0f, 100f, 100f);
    Vector2 normal = Vector2.up;

    public float speed = 1f;
    public Color cooldownColor;
    Color noCDColor = new Color(0f, 0f, 0f, 0f);
    public bool isOnCooldown;
    public float cooldownPercentLeft;
    public float cooldownTimeLeft;
    public CooldownDirection cooldownDirection;

    float timer;
    float fullTime;

    /// <summary>
    /// Index of the next sorted pixel to clear; every entry before it is already transparent.
    /// </summary>
    int lastPixelIndex;

    public enum CooldownDirection
    {
        Clockwise,
        CounterClockwise
    }

    public struct Pixel
    {
        public Vector2 pos;
        public float angle;
    }

    #endregion

    #region MonoBehaviour functions

    void Awake()
    {
        Init();
    }

    void Start() {}
    void Update()
    {
        if (isOnCooldown)
        {
            UpdateVariables();
        }
    }

    #endregion

    #region Init Functions
    void Init()
    {
        txtr = new Texture2D(51, 51, TextureFormat.ARGB32, false); //hardcoded size, must match the picture size
        // Integer halves of 51 put the center at (25, 25).
        txtrCenter = new Vector2(txtr.width / 2, txtr.height / 2);
        colorMap = new Color[txtr.height * txtr.width];

        for (int i = 0; i < colorMap.Length; i++)
        {
            colorMap[i] = cooldownColor;
        }

        txtr.SetPixels(colorMap);
        txtr.Apply();

        finalSortedAngleMap = new Pixel[colorMap.Length];

        // for each pixel add its position and angle from normal (to our texture field) (if alpha is 0, we don't need to record its angle and position, it's empty anyway and never drawn)
        for (int i = 0; i < colorMap.Length; i++)
        {
            // Entries skipped here keep position (0, 0) and angle 0, so they sort to the front.
            if (colorMap[i].a != 0)
            {
                finalSortedAngleMap[i].pos = ConvertIndexToCoords(i, txtr.width);
                // Vector2.Angle is unsigned, 0 to 180, so pixels left of the center take 360 minus
                // it: directly right gives 90 and directly left 270, making one 0 to 360 sweep.
                finalSortedAngleMap[i].angle = ConvertIndexToCoords(i, txtr.width).x >= txtrCenter.x ? Vector2.Angle(normal, ConvertIndexToCoords(i, txtr.width) - txtrCenter) : 360 - Vector2.Angle(normal, ConvertIndexToCoords(i, txtr.width) - txtrCenter);
            }
        }

        //finally, sort them, so that first pixel has smallest angle and so on
        finalSortedAngleMap = Sort(finalSortedAngleMap);
        Debug.Log(finalSortedAngleMap.Length);
        StartCooldown(1);
    }
    #endregion

    /// <summary>
    /// cooldownPercentLeft is 1 - timer / fullTime, since 1 / speed equals the time given to
    /// StartCooldown: with 2 seconds and 0.5 elapsed it is 0.75 and cooldownTimeLeft is 1.5. The
    /// timer advances after these are computed, so they trail it by one frame.
    /// </summary>
    void UpdateVariables()
    {
        if (lastPixelIndex < finalSortedAngleMap.Length)
        {
            cooldownPercentLeft = 1 - ((timer) / (1 / speed));
            cooldownTimeLeft = fullTime * cooldownPercentLeft;
            timer += Time.deltaTime;
            HideNextSection();
        }
        else
        {
            // After the last pixel clears, the overlay restarts as a 3 second cooldown, so it
            // cycles without end.
            isOnCooldown = false;
            timer = 0;
            StartCooldown(3);
        }
    }

    /// <summary>
    /// Zero or negative times are ignored; otherwise the whole overlay is repainted and the sweep
    /// starts again from no time elapsed at the first sorted pixel.
    /// </summary>
    public void StartCooldown(float time = 1)
    {
        if (time > 0)
        {
            cooldownTimeLeft = time;
            fullTime = time;
            speed = 1 / time;
            cooldownPercentLeft = 1f;
            timer = 0;
            lastPixelIndex = 0;
            foreach (var p in finalSortedAngleMap)
            {
                // Row-major index y * width + x, the same order SetPixels uses.
                colorMap[Mathf.FloorToInt(p.pos.y) * txtr.width + Mathf.FloorToInt(p.pos.x)] = cooldownColor;
            }
            txtr.SetPixels(colorMap);
            txtr.Apply();
            isOnCooldown = true;
        }
    }

    /// <summary>
    /// Clears pixels in sorted order while their angle is below 360 * (1 - cooldownPercentLeft); at
    /// 0.75 left that is every pixel under 90 degrees, the first quarter of the sweep. The texture
    /// is uploaded on each call, even when nothing changed.
    /// </summary>
    void HideNextSection()
    {
        while (lastPixelIndex < finalSortedAngleMap.Length && finalSortedAngleMap[lastPixelIndex].angle < 360 - cooldownPercentLeft * 360)
        {
            if (lastPixelIndex < finalSortedAngleMap.Length)
                colorMap[Mathf.FloorToInt(finalSortedAngleMap[lastPixelIndex].pos.y) * txtr.width + Mathf.FloorToInt(finalSortedAngleMap[lastPixelIndex].pos.x)] = noCDColor;
            lastPixelIndex++;
        }
        txtr.SetPixels(colorMap);
        txtr.Apply();
    }

    void OnGUI()
    {
        if (isOnCooldown)
        {
            GUI.DrawTexture(rect, txtr, ScaleMode.ScaleToFit, true);
        }
    }

    #region Converts flattened array index back to x and y positions
    /// <summary>
    /// Index 53 with width 51 gives (2, 1).
    /// </summary>
    Vector2 ConvertIndexToCoords(int indx, int width)
    {
        return new Vector2(indx % width, Mathf.Floor(indx / width));
    }
    #endregion
    #region Sorting Algorithm
    /// <summary>
    /// Bubble sort ascending by angle, in place; the same array is returned.
    /// </summary>
    Pixel[] Sort(Pixel[] arr)
    {
        //Bubble sort by angle
        {
            int i = 0;
            Pixel temp;
            for (; i < arr.Length; i++)
            {
                for (int j = 0; j < arr.Length - 1 - i; j++)
                {
                    if (arr[j].angle > arr[j + 1].angle)
                    {
                        temp = arr[j];
                        arr[j] = arr[j + 1];
                        arr[j + 1] = temp;
                    }
                }
            }
        }

        return arr;
    }
    #endregion
}
