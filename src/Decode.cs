/*
 * Parses a fixed sample JSON string into a JSONObject when the component starts, then passes it to
 * accessData.
 */
using UnityEngine;
using UnityEngine.UI;

public class Decode : MonoBehaviour {

    void Start () {
        // サンプルとしてJSONを定義
        string json = "{\"s\":1,\"token\":\"asdfsad--\",\"credit\":0,\"gems\":\"6\"}";
 
        // JSONObjectクラスのインスタンスを生成
        JSONObject jsonObj = new JSONObject (json);
 
        accessData(jsonObj);
    }
    

    void accessData(JSONObject obj){
    }
}
