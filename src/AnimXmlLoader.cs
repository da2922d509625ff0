/*
 * Parses an XML animation description into FlashData. It reads the animation's name and frame
 * rate, a list of sequences with a start index and a duration, and per-keyframe element
 * parameters, with distances converted from pixels to Unity units. Keyframes are grouped by
 * library name and layer into Elements that hold every keyframe. Each sequence then gets copies of
 * those Elements that keep only the keyframes inside its index range. In the editor, ticking load
 * runs the parse and stores the result in MyFlashData.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

/// <summary>
/// Update also runs in edit mode, so ticking load in the Inspector parses textAsset without
/// entering play mode.
/// </summary>
[ExecuteInEditMode]
public class AnimXmlLoader : MonoBehaviour
{
    public TextAsset textAsset;
    public XmlDocument xmlDocument;
    public XmlNodeList elementNodeList;
    /// <summary>
    /// Works as a one-shot trigger: Update clears it and parses textAsset once.
    /// </summary>
    public bool load;
    public bool check;

    /// <summary>
    /// Holds the result of the last load; its types are serializable, so it can be inspected.
    /// </summary>
    public FlashData MyFlashData = new FlashData();

    public int pixelsToUnit = 100;

    /// <summary>
    /// Parses xmlText in one pass. pixToUnit is 100 / size truncated to int, so size 1 gives 100
    /// (posX 250 becomes 2.5) and size 0.3 gives 333.
    /// </summary>
    public static FlashData LoadXML(string xmlText, float size)
    {
        FlashData flashData = new FlashData();
        flashData.animData = new List<AnimationData>();
        flashData.AllElements = new List<Element>();

        int pixToUnit = (int)(100.0f / size);

        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, external resources that the XML refers to, such as a DTD, are not
        // fetched.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(xmlText);

        //---------------------------------------------------------//
        //--- Get Animation Params ------------------------------//
        //-------------------------------------------------------//
        AnimationParams animParams;
        // animParams is declared without new, so both fields must be assigned before the struct
        // can be returned. fps stays 0 and name stays empty when those attributes are absent.
        animParams.frameRate = 0;
        animParams.name = string.Empty;

        XmlNodeList animationNodeList = xmlDoc.GetElementsByTagName("animation");
        // Requires at least one <animation> element, and only the first one's attributes are read.
        // Item(0) returns null when there is none, and reading Attributes on it then throws.
        XmlAttributeCollection animationAttib = animationNodeList.Item(0).Attributes;

        for (int i = 0; i < animationAttib.Count; i++)
        {
            XmlAttribute xmlParam = animationAttib[i];

            if (xmlParam.Name == "fps")
            {
                // int.TryParse writes 0 on failure, so a malformed fps also gives a frame rate of
                // 0.
                int.TryParse(xmlParam.Value, out animParams.frameRate);
            }
            else if (xmlParam.Name == "name")
            {
                animParams.name = xmlParam.Value;
            }
        }

        //---------------------------------------------------------//
        //--- Get Animation Data ------------------------------//
        //-------------------------------------------------------//
        XmlNodeList animationLayerNodeList = xmlDoc.GetElementsByTagName("layer");
        XmlNode NodeLayer = animationLayerNodeList[0];

        // Sequences are the child nodes of the first child of the first <layer>. A document with
        // no <layer> throws here.
        XmlNodeList animationsNodeList = NodeLayer.FirstChild.ChildNodes;

        for (int j = 0; j < animationsNodeList.Count; j++)
        {
            XmlNode animSequenceData = animationsNodeList.Item(j);

            XmlAttributeCollection animSequenceAttrib = animSequenceData.Attributes;

            int setDuration = 0;
            // setIndex stays -1 only when the index attribute is absent; a malformed value becomes
            // 0 through TryParse.
            int setIndex = -1;
            string name = string.Empty;

            for (int i = 0; i < animSequenceAttrib.Count; i++)
            {
                if (animSequenceAttrib[i].Name.Equals("name"))
                {
                    name = animSequenceAttrib[i].Value;
                }
                else if (animSequenceAttrib[i].Name.Equals("duration"))
                {
                    int.TryParse(animSequenceAttrib[i].Value, out setDuration);
                }
                else if (animSequenceAttrib[i].Name.Equals("index"))
                {
                    int.TryParse(animSequenceAttrib[i].Value, out setIndex);
                }
            }

            AnimationData animData = new AnimationData();
            // The list is created here so the split loop below can add Elements to it.
            animData.Elements = new List<Element>();
            animData.name = name;
            animData.duration = setDuration;
            animData.index = setIndex;

            flashData.animData.Add(animData);
        }

        //---------------------------------------------------------//
        //--- Get Element Data ------------------------------//
        //-------------------------------------------------------//
        List<Element> elements = new List<Element>();

        // Every <element> in the document is read, whichever node contains it, and each one is one
        // keyframe of one symbol.
        XmlNodeList elementNodeList = xmlDoc.GetElementsByTagName("element");

        for (int j = 0; j < elementNodeList.Count; j++)
        {
            XmlNode nodeElements = elementNodeList[j];

            XmlAttributeCollection elemParams = nodeElements.Attributes;

            Element foundElem = null;

            // default zeroes every field, so any absent attribute, including scaleX, scaleY and
            // alpha, reads as 0, and strings read as null.
            Parameters parameters = default(Parameters);

            // -1 lets an absent pivotXn or pivotYn be told apart from a parsed 0.
            parameters.pivotXn = -1f;
            parameters.pivotYn = -1f;

            for (int i = 0; i < elemParams.Count; i++)
            {
                XmlAttribute xmlParam = elemParams[i];

                if (xmlParam.Name == "libraryName")
                {
                    parameters.libraryName = xmlParam.Value;
                }
                else if (xmlParam.Name == "nestLevel")
                {
                    // Integer attributes use int.TryParse without a culture argument, so they
                    // follow the current culture, and a failed parse gives 0.
                    int.TryParse(xmlParam.Value, out parameters.nestLevel);
                }
                else if (xmlParam.Name == "layer")
                {
                    int.TryParse(xmlParam.Value, out parameters.layer);
                }
                else if (xmlParam.Name == "depth")
                {
                    int.TryParse(xmlParam.Value, out parameters.depth);
                }
                else if (xmlParam.Name == "keyframe")
                {
                    int.TryParse(xmlParam.Value, out parameters.keyframe);
                }
                else if (xmlParam.Name == "posX")
                {
                    // Floats parse with the invariant culture, so '.' is always the decimal point
                    // and ',' a thousands separator: "1,250.5" gives 1250.5 on any device locale,
                    // and a failed parse gives 0.
                    float.TryParse(xmlParam.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out parameters.position.x);
                    // Positions and pivot positions are divided by pixToUnit, while rotation,
                    // scale, skew, alpha, rotSkew and the normalised pivots keep their file
                    // values.
                    parameters.position.x = parameters.position.x / pixToUnit;
                }
                else if (xmlParam.Name == "posY")
                {
                    float.TryParse(xmlParam.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out parameters.position.y);
                    parameters.position.y = parameters.position.y / pixToUnit;
                }


                else if (xmlParam.Name == "rotation")
                {
                    float.TryParse(xmlParam.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out parameters.rotation);
                }
                else if (xmlParam.Name == "globalKeyframe")
                {
                    int.TryParse(xmlParam.Value, out parameters.globalKeyframe);
                }
                else if (xmlParam.Name == "parent")
                {
                    parameters.parentName = xmlParam.Value;
                }
                else if (xmlParam.Name == "scaleX")
                {
                    float.TryParse(xmlParam.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out parameters.scaleX);
                }
                else if (xmlParam.Name == "scaleY")
                {
                    float.TryParse(xmlParam.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out parameters.scaleY);
                }
                else if (xmlParam.Name == "skewX")
                {
                    float.TryParse(xmlParam.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out parameters.skewX);
                }
                else if (xmlParam.Name == "skewY")
                {
                    float.TryParse(xmlParam.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out parameters.skewY);
                }
                else if (xmlParam.Name == "alpha")
                {
                    float.TryParse(xmlParam.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out parameters.alpha);
                }

                else if (xmlParam.Name == "rotSkew")
                {
                    float.TryParse(xmlParam.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out parameters.rotSkew);
                }
                else if (xmlParam.Name == "pivotXn")
                {
                    float.TryParse(xmlParam.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out parameters.pivotXn);
                }                
                else if (xmlParam.Name == "pivotYn")
                {
                    float.TryParse(xmlParam.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out parameters.pivotYn);
                }
                else if (xmlParam.Name == "pivotXpos")
                {
                    float.TryParse(xmlParam.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out parameters.pivotPosX);
                    // Converted to units the same way as posX.
                    parameters.pivotPosX = parameters.pivotPosX / pixToUnit;
                }
                else if (xmlParam.Name == "pivotYpos")
                {
                    float.TryParse(xmlParam.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out parameters.pivotPosY);
                    parameters.pivotPosY = parameters.pivotPosY / pixToUnit;
                }

                else if (xmlParam.Name == "duration")
                {
                    int.TryParse(xmlParam.Value, out parameters.duration);
                }

                else if (xmlParam.Name == "pivotX")
                {
                    float.TryParse(xmlParam.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out parameters.pivotX);
                    // Also divided by pixToUnit, like the positions.
                    parameters.pivotX = parameters.pivotX / pixToUnit;
                }
                else if (xmlParam.Name == "pivotY")
                {
                    float.TryParse(xmlParam.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out parameters.pivotY);
                    parameters.pivotY = parameters.pivotY / pixToUnit;
                }
            }



            // Keyframes are grouped by libraryName plus layer, so one symbol on two layers yields
            // two Elements. Element is a class, so the instance found here is changed in place
            // inside the list.
            foundElem = elements.Find(e => { return e.name == parameters.libraryName && e.layer == parameters.layer; });
            
            if (foundElem == null)
            {
                // Only the first keyframe of a group sets nestLevel, depth and parentName. Later
                // keyframes that carry different values only add their parameters.
                foundElem = new Element();
                foundElem.name = parameters.libraryName;
                foundElem.nestLevel = parameters.nestLevel;
                foundElem.layer = parameters.layer;
                foundElem.depth = parameters.depth;
                foundElem.parentName = parameters.parentName;
                foundElem.id++;

                elements.Add(foundElem);
            }

            // Parameters is a struct, so a copy is stored, and keyframes keep their document
            // order.
            foundElem.parameters.Add(parameters);
        }

        for (int j = 0; j < flashData.animData.Count; j++)
        {
            // sequence is a copy of the struct, but its Elements field points to the same list as
            // flashData.animData[j], so the Add below changes the stored sequence.
            AnimationData sequence = flashData.animData[j];
            
            int start = sequence.index;
            // The range is inclusive: index 10 with duration 5 covers keyframes 10 to 14. Duration
            // 0 puts end below start and matches nothing.
            int end = sequence.index + sequence.duration - 1;

            for (int i = 0; i < elements.Count; i++)
            {
                Element elem = elements[i];

                List<Parameters> keyframesInRange = new List<Parameters>();

                for (int k = 0; k < elem.parameters.Count; k++)
                {
                    // Filtering uses keyframe, not globalKeyframe.
                    if (start <= elem.parameters[k].keyframe && elem.parameters[k].keyframe <= end)
                    {
                        keyframesInRange.Add(elem.parameters[k]);
                    }
                }

                // Elements with no keyframe in the range are left out of this sequence.
                if (keyframesInRange.Count > 0)
                {
                    // A fresh Element keeps the filtered list apart from the full list in
                    // AllElements. parent and gameObject are not copied and stay null.
                    Element e = new Element();
                    e.name = elem.name;
                    e.parentName = elem.parentName;
                    e.nestLevel = elem.nestLevel;
                    e.layer = elem.layer;
                    e.depth = elem.depth;
                    e.id = elem.id;

                    e.parameters = keyframesInRange;

                    sequence.Elements.Add(e);
                }
            }
        }

        // AllElements keeps each grouped Element with all of its keyframes, whatever the sequences
        // are.
        flashData.AllElements = elements;
        flashData.animationParams = animParams;
        return flashData;
    }

    void Update()
    {
        if (load)
        {
            // The flag is cleared before anything else, so one tick triggers one attempt even when
            // textAsset is missing.
            load = false;

            if (textAsset == null)
            {
                return;
            }

            // Size 1 gives 100 pixels per unit.
            MyFlashData = LoadXML(textAsset.text, 1);
        }

        if (check &&
            xmlDocument != null &&
            elementNodeList != null)
        {
            check = false;
        }
    }


    /// <summary>
    /// This is the result of LoadXML. Copying the struct copies the list references, not the lists.
    /// </summary>
    [System.Serializable]
    public struct FlashData
    {
        public AnimationParams animationParams;
        public List<AnimationData> animData;
        public List<Element> AllElements;
    }

    [System.Serializable]
    public struct AnimationData
    {
        public string name;
        public int index;
        public int duration;
        public List<Element> Elements;
    }

    /// <summary>
    /// This is a class rather than a struct, which LoadXML relies on to add keyframes to an
    /// instance it found in its list.
    /// </summary>
    [System.Serializable]
    public class Element
    {
        public string name;
        public string parentName;
        public Element parent;
        public GameObject gameObject;
        public List<Parameters> parameters = new List<Parameters>();

        /// <summary>
        /// LoadXML overwrites nestLevel, layer and depth from the first keyframe of the group.
        /// </summary>
        public int nestLevel = -1;
        public int layer = -1;
        public int depth = -1;
        public int id = -1;
    }

    /// <summary>
    /// One keyframe of one symbol as read from an &lt;element&gt; node. After LoadXML its position
    /// and pivot position are in Unity units, and its other fields are in file units.
    /// </summary>
    [System.Serializable]
    public struct Parameters
    {
        /// <summary>
        /// keyframe is the value compared against a sequence's range; LoadXML only stores
        /// globalKeyframe.
        /// </summary>
        public int keyframe;
        public int globalKeyframe;

        public Vector3 position;
        public float rotation;

        public float skewX;
        public float skewY;

        public Vector2 pivot;
        public string libraryName;
        public string parentName;

        public int nestLevel;
        public int layer;
        public int depth;

        public float scaleX;
        public float scaleY;
        public float alpha;

        public float rotSkew;
        public float pivotXn;
        public float pivotYn;
        public float pivotPosX;
        public float pivotPosY;
        public int duration;
        public float insPivotX;
        public float insPivotY;
        public float pivotX;
        public float pivotY;
    }

    /// <summary>
    /// Holds the name and fps read from the first &lt;animation&gt; element.
    /// </summary>
    [System.Serializable]
    public struct AnimationParams
    {
        public string name;
        public int frameRate;
    }
}
