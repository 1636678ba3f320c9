/*
 * Fills two scene objects with prefabs when this component wakes. It finds the object named "3d"
 * and loads the table and pot manager under it through GameLoader, then finds "ui_pusher" and
 * loads the pusher UI parts (buttons, coin, time and count displays, jackpot text) under that.
 * Both lookups use GameObject.Find, which only returns active objects, so each named object must
 * exist and be active when Awake runs, or the .transform access throws.
 */
using UnityEngine;

public class InitLoader : MonoBehaviour {
    private void Awake() {
        GameObject toTransform = GameObject.Find("3d");
        GameLoader.Instance().AssetLoadObject ("model/prefab/table", toTransform.transform);
        GameLoader.Instance().AssetLoadObject ("model/prefab/pot_manager", toTransform.transform);
        
        // The variable is reused, so every prefab loaded after this line goes under ui_pusher, not
        // under 3d.
        toTransform = GameObject.Find("ui_pusher");
        GameLoader.Instance().AssetLoadObject ("UI/prefab/parts/pusher/normal/Button_item", toTransform.transform);
        GameLoader.Instance().AssetLoadObject ("UI/prefab/parts/pusher/normal/Button_shop", toTransform.transform);
        GameLoader.Instance().AssetLoadObject ("UI/prefab/parts/pusher/normal/coin_count_top", toTransform.transform);
        GameLoader.Instance().AssetLoadObject ("UI/prefab/parts/pusher/normal/jackpot_text", toTransform.transform);
        GameLoader.Instance().AssetLoadObject ("UI/prefab/parts/pusher/normal/menu_button", toTransform.transform);
        GameLoader.Instance().AssetLoadObject ("UI/prefab/parts/pusher/normal/num_count_comma", toTransform.transform);
        GameLoader.Instance().AssetLoadObject ("UI/prefab/parts/pusher/normal/pusher_coin1", toTransform.transform);
        GameLoader.Instance().AssetLoadObject ("UI/prefab/parts/pusher/normal/pusher_coin2", toTransform.transform);
        GameLoader.Instance().AssetLoadObject ("UI/prefab/parts/pusher/normal/pusher_coin3", toTransform.transform);
        GameLoader.Instance().AssetLoadObject ("UI/prefab/parts/pusher/normal/pusher_coin4", toTransform.transform);
        GameLoader.Instance().AssetLoadObject ("UI/prefab/parts/pusher/normal/pusher_coin5", toTransform.transform);
        GameLoader.Instance().AssetLoadObject ("UI/prefab/parts/pusher/normal/pusher_coinhole", toTransform.transform);
        GameLoader.Instance().AssetLoadObject ("UI/prefab/parts/pusher/normal/pusher_num_count_frame", toTransform.transform);
        GameLoader.Instance().AssetLoadObject("UI/prefab/parts/pusher/normal/pusher_time1", toTransform.transform);
        GameLoader.Instance().AssetLoadObject ("UI/prefab/parts/pusher/normal/pusher_time2", toTransform.transform);
    }
}
