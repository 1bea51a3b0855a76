/*
 * Keeps each car's name, price and unlock state in a ScriptableObject and stores them as an XML
 * list in the persistent data folder. Save copies every slot into a fresh list and writes it. Load
 * reads that list back into the existing slots by index. Both use the same file path, so Load
 * reads what an earlier Save wrote.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;


/// <summary>
/// One entry per car, with public fields so both XmlSerializer and the Unity inspector can handle
/// it.
/// </summary>
[System.Serializable]
public class CarDataSlots
{
    public string carName = "car0";
    public int carPrice;

    public bool isCarUnlocked;
}

[CreateAssetMenu(fileName = "CarData", menuName = "CarData")]
public class CarData : ScriptableObject {

    [SerializeField]
    public CarDataSlots[] carDataSlots;
   
    #region Serialize
    public void Save()
    {
        int sum = carDataSlots.Length;


        XmlSerializer serializer = new XmlSerializer(typeof(List<CarDataSlots>));


        FileStream file = File.Create(Application.persistentDataPath + "/" + "/6361722064617461" + ".sv");


        List<CarDataSlots> data = new List<CarDataSlots>();
        for (int i = 0; i < sum; i++)
        {
            CarDataSlots slot = new CarDataSlots();
            slot.carName = this.carDataSlots[i].carName;
            slot.carPrice = this.carDataSlots[i].carPrice;
            slot.isCarUnlocked = this.carDataSlots[i].isCarUnlocked;
            data.Add(slot);
        }

        serializer.Serialize(file, data);
        file.Close();
    }
    #endregion

    #region  Deserialize
    public void Load()
    {
        // Any read or parse error ends the load silently, so a missing or bad file leaves the
        // current values in place.
        try
        {
            if (File.Exists(Application.persistentDataPath + "/" + "/6361722064617461" + ".sv"))
            {
                int sum = carDataSlots.Length;

                XmlSerializer serializer = new XmlSerializer(typeof(List<CarDataSlots>));

                using FileStream file = File.Open(Application.persistentDataPath + "/" + "/6361722064617461" + ".sv", FileMode.Open);
                XmlReaderSettings settings = new XmlReaderSettings();
                // Refuses DTDs and resolves no external references while the save file is read.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                List<CarDataSlots> data = (List<CarDataSlots>)serializer.Deserialize(XmlReader.Create(file, settings));

                // Stops at the shorter of the two lists: with 5 slots and 3 saved entries, slots 3
                // and 4 keep their asset values.
                for (int i = 0; i < sum && i < data.Count; i++)
                {
                    carDataSlots[i].carName = data[i].carName;
                    carDataSlots[i].carPrice = data[i].carPrice;
                    carDataSlots[i].isCarUnlocked = data[i].isCarUnlocked;
                }

                file.Close();
            }
        }
        catch (System.Exception)
        {

        }
    }
    #endregion
}
