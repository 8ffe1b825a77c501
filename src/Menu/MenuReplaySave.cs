using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Shooting.Menu
{
    /// <summary>
    /// Saves the run just played to one of 25 slots, Replay\bXm_01.rpy to bXm_25.rpy, each item
    /// showing what its slot holds. Cancel goes back to the menu that opened it.
    /// </summary>
    public class MenuReplaySave : BaseMenu
    {
        /// <summary>Prefab of a slot: a Button with a TextMeshProUGUI.</summary>
        public GameObject BaseButton;

        public static string SlotFile(int slot)
        {
            return "Replay\\bXm_" + slot.ToString("00") + ".rpy";
        }

        private void Start()
        {
            SetParentInterface();
            for (int slot = 1; slot <= 25; slot++)
            {
                GameObject item = Instantiate(BaseButton, transform);
                item.name = SlotFile(slot);
                ReplayInfo info = Replay.ReadTitle(item.name);
                item.GetComponent<TextMeshProUGUI>().text = slot.ToString("00") + " " + (info == null ? "--------" : info.PlayerName + " " + info.Date + " " + info.StartStage);
                int chosen = slot;
                item.GetComponent<Button>().onClick.AddListener(() => Save(chosen));
                MenuItemObjList.Add(item);
            }
            for (int i = 0; i < MenuItemObjList.Count; i++)
            {
                Navigation navi = new Navigation();
                navi.mode = Navigation.Mode.Explicit;
                navi.selectOnUp = MenuItemObjList[(i + MenuItemObjList.Count - 1) % MenuItemObjList.Count].GetComponent<Button>();
                navi.selectOnDown = MenuItemObjList[(i + 1) % MenuItemObjList.Count].GetComponent<Button>();
                MenuItemObjList[i].GetComponent<Button>().navigation = navi;
            }
            MenuItemObjList[0].GetComponent<Button>().Select();
        }

        private void Update()
        {
            if (!OnMenuSelect && (Input.GetButtonDown("Cancel") || Input.GetButtonDown("Pause")))
            {
                SoundManager.Instance.SoundPlay("se_cancel00.wav");
                Close();
            }
        }

        /// <summary>Completes the header (the plane as the run ended, the last stage, slow rate) and writes the slot.</summary>
        private void Save(int slot)
        {
            StageDataPackage data = GlobalDataPackage.PresentStageData;
            ReplayInfo info = data.RepInfo;
            info.MyPlaneData.Add(data.PlaneData());
            info.LastStage = data.CurrentStageName;
            Replay rep = GlobalDataPackage.Rep;
            info.SlowRate = (rep.Ticks == 0 ? 0 : 100f * rep.SlowTicks / rep.Ticks).ToString("0.00");
            rep.SaveRpy(SlotFile(slot), info);
            info.MyPlaneData.RemoveAt(info.MyPlaneData.Count - 1);
            SoundManager.Instance.SoundPlay("se_ok00.wav");
            Close();
        }
    }
}
