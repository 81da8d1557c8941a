/*
 * Turns the UDP packets buffered by the UDPReceive component into scene objects each frame. Update
 * dispatches each packet on its first byte: delete everything, create an object, or pass a state
 * update to the fixture stored at the packet's 16-bit index in one of four lists. Afterwards it
 * calls ProcessColors on every fade-out fixture. CreateObject decodes a fixed-layout creation
 * packet, instantiates a primitive or fixture prefab from VisualizerGlobals, and stores fixture
 * wrappers under the packet id. It parents what it creates through a stack of open empty groups.
 * DeleteAll removes every created object by its tag and empties the lists and the stack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using Newtonsoft.Json;
using TMPro;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// One reader is shared by every packet and fixture. Update points it at each packet in turn,
    /// and the fixtures' ReadData calls move its cursor.
    /// </summary>
    IxdeviaDataProcessor ixdeviaDataProcessor = new IxdeviaDataProcessor();
    /// <summary>
    /// The four fixture lists are indexed by the id in the creation packet and padded with nulls.
    /// Update header 49 checks both simple lists at the same index, 50 checks the complex list and
    /// 51 the matrix list.
    /// </summary>
    List<ObjectSimple> objectSimpleList = new List<ObjectSimple>();
    List<ObjectSimpleFadeOut> objectSimpleFadeOutList = new List<ObjectSimpleFadeOut>();
    List<ObjectComplex> objectComplexList = new List<ObjectComplex>();
    List<ObjectMatrix> objectMatrixList = new List<ObjectMatrix>();
    /// <summary>
    /// These are the open groups, and the top one becomes the parent of each object created while
    /// it is open. Type 68 pushes a group and type 69 pops it.
    /// </summary>
    Stack<GameObject> dummyObjects = new Stack<GameObject>();
    VisualizerGlobals vg = new VisualizerGlobals();

    private void AddToList(IList list, int position, ObjectBase obj)
    {
        // Update packets address objects with an unsigned 16-bit index,
        // so positions outside that range can never be reached.
        if (position < 0 || position > ushort.MaxValue)
        {
            return;
        }
        // Pads with nulls so the id becomes the index. With 2 entries and position 5, nulls are
        // added at indices 2 to 5 and then index 5 is set.
        while (list.Count <= position)
        {
            list.Add(null);
        }
        // A repeated id replaces the earlier entry, whose GameObject stays in the scene until
        // DeleteAll finds it by its tag.
        list[position] = obj;
    }

    // Use this for initialization
    void Start()
    {
        // Prefab lookups are loaded before the first Update, so creation packets can instantiate
        // from them.
        vg.LoadObjects();
        vg.FogLevel = 1;
    }

    public void UpdateFogLevel(float value)
    {
        vg.FogLevel = value;
    }

    // Update is called once per frame
    void Update()
    {
        int position = 0;
        byte header = 0;
        UDPReceive udpRecieve = gameObject.GetComponent<UDPReceive>();
        List<List<byte>> currentArray;
        // flipFlop picks the buffer this frame reads: arrayFlop when it is set, arrayFlip when it
        // is clear.
        if (udpRecieve.flipFlop) currentArray = udpRecieve.arrayFlop;
        else currentArray = udpRecieve.arrayFlip;
        foreach (List<byte> udpReceiveArray in currentArray)
        {
            if (udpReceiveArray.Count > 0)
            {
                // A packet shorter than its header needs is skipped, so the rest are still read.
                try
                {
                    ixdeviaDataProcessor.array = udpReceiveArray;
                    // Each packet is read from its first byte, whatever cursor position the
                    // previous packet left.
                    ixdeviaDataProcessor.ResetTo(0);
                    header= ixdeviaDataProcessor.ReadByte();
                    switch (header)
                    {
                        case 42:
                            DeleteAll();
                            break;
                        case 43:
                            CreateObject();
                            break;
                        case 49:
                            // Bytes 1 and 2 give the index, and ReadData then restarts at byte 3.
                            position = ixdeviaDataProcessor.ReadUnsignedSmallInteger();
                            // Indexes past the end of the list or never filled are skipped, so an
                            // update for an unknown object does nothing.
                            if (objectSimpleList.Count > position && objectSimpleList[position] != null)
                            {
                                objectSimpleList[position].ReadData(ixdeviaDataProcessor);
                            }
                            if (objectSimpleFadeOutList.Count > position && objectSimpleFadeOutList[position] != null)
                            {
                                objectSimpleFadeOutList[position].ReadData(ixdeviaDataProcessor);
                            }
                            break;
                        case 50:
                            position = ixdeviaDataProcessor.ReadUnsignedSmallInteger();
                            if (objectComplexList.Count > position && objectComplexList[position] != null)
                            {
                                objectComplexList[position].ReadData(ixdeviaDataProcessor);
                            }
                            break;
                        case 51:
                            position = ixdeviaDataProcessor.ReadUnsignedSmallInteger();
                            if (objectMatrixList.Count > position && objectMatrixList[position] != null)
                            {
                                objectMatrixList[position].ReadData(ixdeviaDataProcessor);
                            }
                            break;
                    }
                }
                catch (ArgumentOutOfRangeException)
                {
                }
            }
        }
        // The buffer just read is emptied before flipFlop changes under a lock on the receiver.
        // The next frame therefore reads the other buffer, and these packets are not handled
        // twice.
        currentArray.Clear();
        lock (udpRecieve) udpRecieve.flipFlop = !udpRecieve.flipFlop;

        // Fade-out fixtures get this call every frame, even in a frame with no packets.
        foreach (ObjectSimpleFadeOut item in objectSimpleFadeOutList)
        {
            if (item != null)
            {
                item.ProcessColors();
            }
        }
    }

    private void DeleteAll()
    {
        GameObject[] allObjects = FindObjectsOfType<GameObject>();
        foreach (GameObject obj in allObjects)
        {
            // Every object CreateObject makes carries this tag, so this removes all created
            // objects.
            if (obj.tag == "Ixdevia")
            {
                Destroy(obj);
            }
        }
        objectSimpleList.Clear();
        objectSimpleFadeOutList.Clear();
        objectComplexList.Clear();
        objectMatrixList.Clear();
        vg.fogLights.Clear();
        // The group stack is reset too, so later objects are not parented to a destroyed group.
        dummyObjects.Clear();
    }

    private void CreateObject()
    {
        GameObject go = null;
        // The creation layout after the header byte puts the id at bytes 5 to 8 and the type at 9.
        // Then come scale, position, rotation, colour, distance, intensity and seven aux values,
        // 53 bytes in all. A shorter packet throws here and creates nothing.
        ixdeviaDataProcessor.ResetTo(1);
        int barId = ixdeviaDataProcessor.ReadUnsignedInteger();
        int id = ixdeviaDataProcessor.ReadUnsignedInteger();
        byte type = ixdeviaDataProcessor.ReadByte();
        int scaleX = ixdeviaDataProcessor.ReadSignedSmallInteger();
        int scaleY = ixdeviaDataProcessor.ReadSignedSmallInteger();
        int scaleZ = ixdeviaDataProcessor.ReadSignedSmallInteger();
        // Position X is negated, mirroring the X axis, so a received 250 lands at x = -2.5.
        int positionX = -ixdeviaDataProcessor.ReadSignedInteger();
        int positionY = ixdeviaDataProcessor.ReadSignedInteger();
        int positionZ = ixdeviaDataProcessor.ReadSignedInteger();
        int rotationX = ixdeviaDataProcessor.ReadSignedSmallInteger();
        int rotationY = ixdeviaDataProcessor.ReadSignedSmallInteger();
        int rotationZ = ixdeviaDataProcessor.ReadSignedSmallInteger();
        byte colorR = ixdeviaDataProcessor.ReadByte();
        byte colorG = ixdeviaDataProcessor.ReadByte();
        byte colorB = ixdeviaDataProcessor.ReadByte();
        byte distance = ixdeviaDataProcessor.ReadByte();
        byte intensity = ixdeviaDataProcessor.ReadByte();
        int aux1 = ixdeviaDataProcessor.ReadUnsignedSmallInteger();
        int aux2 = ixdeviaDataProcessor.ReadUnsignedSmallInteger();
        int aux3 = ixdeviaDataProcessor.ReadUnsignedSmallInteger();
        int aux4 = ixdeviaDataProcessor.ReadUnsignedSmallInteger();
        int aux5 = ixdeviaDataProcessor.ReadUnsignedSmallInteger();
        int aux6 = ixdeviaDataProcessor.ReadUnsignedSmallInteger();
        int aux7= ixdeviaDataProcessor.ReadUnsignedSmallInteger();
        // Only the primitive types set this flag, so only they take the packet colour.
        bool colorable = false;

        switch (type)
        {
            case 68:
                // This is an empty group object, with its scale and rotations forced to identity.
                // Being type 68, it is pushed below as the parent of the objects that follow.
                go = new GameObject();
                scaleX = 100;
                scaleY = 100;
                scaleZ = 100;
                rotationX = 0;
                rotationY = 0;
                rotationZ = 0;
                break;
            case 69:
                // Closing a group pops it and moves it to the packet position, carrying along the
                // objects made under it. It is then scaled, rotated and parented like any other
                // object; with no open group, nothing happens.
                if (dummyObjects.Count > 0)
                {
                    go = dummyObjects.Pop();
                    go.transform.position = new Vector3((float)positionX / 100, (float)positionY / 100, (float)positionZ / 100);
                }
                break;
            case 85:
                // Positions are in hundredths, so 150 places the object 1.5 units along.
                go = Instantiate(vg.objPrimitive[ObjectsPrimitive.Cube], new Vector3((float)positionX / 100, (float)positionY / 100, (float)positionZ / 100), Quaternion.identity) as GameObject;
                colorable = true;
                break;
            case 89:
                go = Instantiate(vg.objPrimitive[ObjectsPrimitive.Cylinder], new Vector3((float)positionX / 100, (float)positionY / 100, (float)positionZ / 100), Quaternion.identity) as GameObject;
                // The cylinder's height scale is halved, so a received 200 becomes 100 and a local
                // Y scale of 1.0.
                scaleY = (int)(scaleY * 0.5);
                colorable = true;
                break;
            case 79:
                go = Instantiate(vg.objPrimitive[ObjectsPrimitive.Cone], new Vector3((float)positionX / 100, (float)positionY / 100, (float)positionZ / 100), Quaternion.identity) as GameObject;
                colorable = true;
                break;
            case 83:
                go = Instantiate(vg.objPrimitive[ObjectsPrimitive.Sphere], new Vector3((float)positionX / 100, (float)positionY / 100, (float)positionZ / 100), Quaternion.identity) as GameObject;
                colorable = true;
                break;
            case 70:
                go = Instantiate(vg.objPrimitive[ObjectsPrimitive.Pyramid], new Vector3((float)positionX / 100, (float)positionY / 100, (float)positionZ / 100), Quaternion.identity) as GameObject;
                colorable = true;
                break;
            case 77:
                go = Instantiate(vg.objFixtures[ObjectsFixture.Movinghead1], new Vector3((float)positionX / 100, (float)positionY / 100, (float)positionZ / 100), Quaternion.identity) as GameObject;
                AddToList(objectComplexList, id, new FixtureMovingHead(go, vg, distance, intensity));
                break;
            case 73:
                go = Instantiate(vg.objFixtures[ObjectsFixture.Scan1], new Vector3((float)positionX / 100, (float)positionY / 100, (float)positionZ / 100), Quaternion.identity) as GameObject;
                AddToList(objectComplexList, id, new FixtureScan(go, vg, distance, intensity));
                // The scanner gets an extra 180 degree turn about Y, 1800 in tenths, applied below
                // together with the packet rotation.
                rotationY += 1800;
                break;
            case 78:
                // Panels are created at the origin and their wrapper is built there; only then are
                // they moved to the packet position.
                go = Instantiate(vg.objFixtures[ObjectsFixture.Panel1], Vector3.zero, Quaternion.identity) as GameObject;
                FixturePanel panel = new FixturePanel(go, vg, aux1, aux2, aux3 > 0, aux4 > 0);
                go.transform.position = new Vector3((float)positionX / 100, (float)positionY / 100, (float)positionZ / 100);
                AddToList(objectMatrixList, id, panel);
                break;
            case 74:
                go = Instantiate(vg.objFixtures[ObjectsFixture.PanelZ1], Vector3.zero, Quaternion.identity) as GameObject;
                FixturePanelZ panelZ = new FixturePanelZ(go, vg, aux1, aux2, aux3 > 0, aux4 > 0, aux5);
                go.transform.position = new Vector3((float)positionX / 100, (float)positionY / 100, (float)positionZ / 100);
                AddToList(objectMatrixList, id, panelZ);
                break;
            case 72:
                go = Instantiate(vg.objFixtures[ObjectsFixture.MovingPanel1], Vector3.zero, Quaternion.identity) as GameObject;
                FixtureMovingPanel movingPanel = new FixtureMovingPanel(go, vg, aux1, aux2, aux3 > 0, aux4 > 0);
                go.transform.position = new Vector3((float)positionX / 100, (float)positionY / 100, (float)positionZ / 100);
                AddToList(objectMatrixList, id, movingPanel);
                break;
            case 80:
                go = Instantiate(vg.objFixtures[ObjectsFixture.LEDRound1], new Vector3((float)positionX / 100, (float)positionY / 100, (float)positionZ / 100), Quaternion.identity) as GameObject;
                AddToList(objectSimpleList, id, new FixtureLEDRound(go, vg, distance, intensity));
                break;
            case 82:
                go = Instantiate(vg.objFixtures[ObjectsFixture.Ribalta1], new Vector3((float)positionX / 100, (float)positionY / 100, (float)positionZ / 100), Quaternion.identity) as GameObject;
                FixtureRibalta ribalta = new FixtureRibalta(go, vg, aux1, aux2, aux3 > 0, aux4 > 0, aux5, (byte)aux6, (byte)aux7);
                // This 180 degree turn about Y comes before the packet rotations below.
                go.transform.Rotate(0, 180, 0);
                AddToList(objectMatrixList, id, ribalta);
                break;
            case 84:
                go = Instantiate(vg.objFixtures[ObjectsFixture.LEDRect1], new Vector3((float)positionX / 100, (float)positionY / 100, (float)positionZ / 100), Quaternion.identity) as GameObject;
                AddToList(objectSimpleList, id, new FixtureLEDRect(go, vg, distance, intensity));
                break;
            case 67:
                go = Instantiate(vg.objFixtures[ObjectsFixture.LEDRound2], new Vector3((float)positionX / 100, (float)positionY / 100, (float)positionZ / 100), Quaternion.identity) as GameObject;
                AddToList(objectComplexList, id, new FixtureLEDRoundExt(go, vg, distance, intensity));
                break;
            case 75:
                go = Instantiate(vg.objFixtures[ObjectsFixture.LEDRect2], new Vector3((float)positionX / 100, (float)positionY / 100, (float)positionZ / 100), Quaternion.identity) as GameObject;
                AddToList(objectComplexList, id, new FixtureLEDRectExt(go, vg, distance, intensity));
                break;
            case 66:
                go = Instantiate(vg.objFixtures[ObjectsFixture.Brut1], new Vector3((float)positionX / 100, (float)positionY / 100, (float)positionZ / 100), Quaternion.identity) as GameObject;
                AddToList(objectSimpleFadeOutList, id, new FixtureBrut(go, vg, distance, intensity, aux1, aux2));
                break;
            case 88:
                // aux1 is a 1-based model number, so 1 picks objHD[0]. A value of 0, or one above
                // the count, creates nothing.
                if (aux1 > 0 && vg.objHD.Count >= aux1)
                {
                    go = Instantiate(vg.objHD[aux1 - 1], new Vector3((float)positionX / 100, (float)positionY / 100, (float)positionZ / 100), Quaternion.identity) as GameObject;
                }
                break;
        }
        if (go != null)
        {
            go.transform.localScale = new Vector3((float)scaleX / 100, (float)scaleY / 100, (float)scaleZ / 100);
            // Rotations are in tenths of a degree and are applied about local axes in the order Y,
            // X, Z, with Y and X negated. For example, rotationY 900 turns -90 degrees about Y.
            go.transform.Rotate(0, -rotationY / 10f, 0);
            go.transform.Rotate(-rotationX / 10f, 0, 0);
            go.transform.Rotate(0, 0, rotationZ / 10f);
            // Setting parent keeps the world position, so children attach where they stand and
            // then follow when the group is moved at close.
            if (dummyObjects.Count > 0) go.transform.parent = dummyObjects.Peek().transform;
            // A group opens after it joins the enclosing group, so it is not made its own parent.
            if (type == 68) dummyObjects.Push(go);
            // Reading material gives this renderer its own material copy, so other objects from
            // the same prefab keep their colour. Alpha is always 255.
            if (colorable) go.GetComponent<MeshRenderer>().material.color = new Color32(colorR, colorG, colorB, 255);
            go.tag = "Ixdevia";
        }
    }
}
