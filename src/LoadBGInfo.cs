using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class LoadBGInfo : MonoBehaviour
{
    //Los puntos extraídos del web server se guardarán en un array del objeto bGPoints, siendo bGPoints un objeto que 
    //contiene el identificador de cada tipo de atributo, su nombre y sus datos almacenados como int.

    private static string playerAttributesEndpoint = "http://localhost:3001/player_all_attributes/";
    private static string AllAtributesEndpoint = "http://localhost:3001/attributes_all";
    private static string SpendAttributeEndpoint = "http://localhost:3002/spend_attribute/";
    private static float waitTime = 5f;

    public GameObject pointShopMenu;

    //Creates a bGPoints object to hold info from web server
    [System.Serializable]
    public class bGPoints
    {
        public int id_attributes;
        public string name;
        public int data;
    }

    //Creates a array of bGPoints to store points on
    private static bGPoints[] loadedPoints;

    public void LoadPoints()
    {
        StartCoroutine(GetPlayerPoints());
    }

    public void PostPoints(int id_attribute, int data)
    {
        StartCoroutine(SpendPoints(id_attribute, data));
    }

    public static IEnumerator GetAllAttributesCategory()
    {
        //Extrae el json
        UnityWebRequest requestAllAttributes = UnityWebRequest.Get(AllAtributesEndpoint);
        var attHandler = requestAllAttributes.SendWebRequest();

        float timer = 0;

        while (!attHandler.isDone)
        {
            timer += Time.deltaTime;
            if (timer > waitTime)
                break;
            yield return null;
        }

        //Comprueba el estado de la respuesta
        if (requestAllAttributes.result == UnityWebRequest.Result.Success)
        {
            Debug.Log(requestAllAttributes.downloadHandler.text);

            string[] openBracketSplit = requestAllAttributes.downloadHandler.text.Split("[");

            Debug.Log("aux4: " + openBracketSplit[1]);

            string[] closeBracketSplit = openBracketSplit[1].Split("]");

            string[] objectPieces = closeBracketSplit[0].Split("}");

            Debug.Log("aux6: " + objectPieces[0]);

            string[] pointJsons = regenJSON(objectPieces);//resuelve el problema de split con respecto al corchete
            Debug.Log(pointJsons[0]);
            Debug.Log(pointJsons[4]);
        }
        else
        {
            Debug.Log("Can't connect to the server.");
        }

        requestAllAttributes.Dispose();
        yield return 0;
    }

    public IEnumerator GetPlayerPoints()
    {
        DateTime timeInit = DateTime.UtcNow;
        Debug.Log("Time Init Get Points: "+timeInit);
        //Extrae el json
        Debug.Log("entrando");
        int id_player = BGamesData.bGamesUser.id_players;

        Text status = pointShopMenu.transform.Find("StatusMessage").GetComponent<Text>();

        using (UnityWebRequest requestAttributes = UnityWebRequest.Get(playerAttributesEndpoint + id_player))
        {
            yield return requestAttributes.SendWebRequest();

            Debug.Log("Result: "+requestAttributes.result);
            Debug.Log("Error: "+requestAttributes.error);
            Debug.Log("Response Code: " + requestAttributes.responseCode);
            Debug.Log("Response Text: "+requestAttributes.downloadHandler.text);

            if (requestAttributes.result == UnityWebRequest.Result.ConnectionError || requestAttributes.result == UnityWebRequest.Result.ProtocolError)
            {
                Debug.Log("Can't connect to the server.");
                status.text = "Can't connect to the server.";
            }
            else
            {
                Debug.Log("Request succeeded.");
                // Obtiene la respuesta JSON desde el request
                Debug.Log(requestAttributes.downloadHandler.text);

                string[] openBracketSplit = requestAttributes.downloadHandler.text.Split("[");
                Debug.Log("aux4: " + openBracketSplit[1]);

                string[] closeBracketSplit = openBracketSplit[1].Split("]");

                Debug.Log("aux5: " + closeBracketSplit[0]);

                string[] objectPieces = closeBracketSplit[0].Split("}");

                Debug.Log("aux6:" + objectPieces[4]);

                string[] pointJsons = regenJSON(objectPieces);//resuelve el problema de split con respecto al corchete

                Debug.Log(pointJsons[0]); //imprime el primer json

                Debug.Log(pointJsons[4]); //imprime el ultimo json
                GetbPointsFromJSON(pointJsons); //la carga al array bGPoints

                Debug.Log("bPoint 2: " + loadedPoints[2].data);

                BGamesWebAux.loadPoints(loadedPoints[0].data, loadedPoints[1].data, loadedPoints[2].data, loadedPoints[3].data, loadedPoints[4].data);//envía la furmación al juego para ser usada en las mejoras
                GameObject pointViewer = pointShopMenu.transform.Find("PointViewer").gameObject;
                Text socialText = pointViewer.transform.Find("SocialText").GetComponent<Text>();
                socialText.text = "Social = " + BGamesWebAux.GetWEB_SocialPoints().ToString();

                Text physicalText = pointViewer.transform.Find("PhysicalText").GetComponent<Text>();
                physicalText.text = "Physical = " + BGamesWebAux.GetWEB_PhysicalPoints().ToString();

                Text affectiveText = pointViewer.transform.Find("AffectiveText").GetComponent<Text>();
                affectiveText.text = "Affective = " + BGamesWebAux.GetWEB_AffectivePoints().ToString();

                Text cognitiveText = pointViewer.transform.Find("CognitiveText").GetComponent<Text>();
                cognitiveText.text = "Cognitive = " + BGamesWebAux.GetWEB_CognitivePoints().ToString();

                Text linguisticText = pointViewer.transform.Find("LinguisticText").GetComponent<Text>();
                linguisticText.text = "Linguistic = " + BGamesWebAux.GetWEB_LinguisticPoints().ToString();

                status.text = "Points loaded successfully";
            }

            DateTime timeFinish = DateTime.UtcNow;
            Debug.Log("Time Finish Get Points: " + timeFinish);

            TimeSpan timeDifference = timeFinish - timeInit;
            Debug.Log("Time Diference Get Points: " + timeDifference);

            yield return null;
        }
    }

    public static string[] regenJSON(string[] jsons) //funcion auxiliar que elimina los corchetes de las respuestas
    {
        int cont = 0;//variable auxiliar para recorrer la necesidad de regenerar por loop
        int lenght = jsons.Length - 1;//sustrae una unidad para compensar el 0
        string[] auxString = new string[lenght];//genera un string[] reducido en -1

        Debug.Log("lenght: " + lenght);

        for (cont = 0; cont < lenght; cont++) //itera sobre el lenght reducido
        {
            if (cont == 0)
            {
                //si cont es 0, solo le coloca de vuelta la llave de cerrado al json
                jsons[cont] = jsons[cont] + "}";
                auxString[cont] = jsons[cont];
            }
            else
            {
                //si no, limpia primero el string eliminando el primer caracter, que corresponde a la coma que existe despues del primer corchete cerrado
                Debug.Log("json before remove: " + jsons[cont]);
                jsons[cont] = jsons[cont].Remove(0, 1);
                Debug.Log("json after remove: " + jsons[cont]);

                jsons[cont] = jsons[cont] + "}";
                auxString[cont] = jsons[cont];
            }

            Debug.Log("cont:" + cont + " " + jsons[cont]);
        }

        return auxString;
    }

    public static void GetbPointsFromJSON(string[] points) //Extrae los datos de los jsons
    {
        //genera un array de atributos
        bGPoints[] auxBPoints = new bGPoints[points.Length];

        //recorre el array de jsons
        for (int i = 0, l = points.Length; i < l; i++)
        {
            bGPoints auxBGPoint = JsonUtility.FromJson<bGPoints>(points[i]); //carga el json en un objeto local

            auxBPoints[i] = auxBGPoint; // lo guarda en el array auxiliar local
        }
        
        loadedPoints = auxBPoints; //sobreescribe
    }

    public static string GetDimension(int index)
    {
        return loadedPoints[index].name;
    }

    public static int GetData(int index)
    {
        return loadedPoints[index].data;
    }

    public static int AllPoints()//extrae todos los puntos de los atributos (para casos donde la organización de los atributos no corresponda en magnitud)
    {
        int ap = 0;

        foreach (var item in loadedPoints)
        {
            ap = ap + item.data;
        }

        return ap;
    }
    //Función que gasta los puntos de los atributos del usuario
    public static IEnumerator SpendPoints(int id_attribute, int data)
    {
        DateTime timeInit = DateTime.UtcNow;
        Debug.Log("Time Init: "+timeInit);

        int player = BGamesData.bGamesUser.id_players;
        Debug.Log("New data: " + data);
        // Crea los parámetros a enviar
        WWWForm myForm = new WWWForm();

        myForm.AddField("id_player", player);
        myForm.AddField("new_data", data);
        myForm.AddField("id_attributes", id_attribute);

        UnityWebRequest requestSpend = UnityWebRequest.Post(SpendAttributeEndpoint, myForm);
        var spndHandler = requestSpend.SendWebRequest();

        float timer = 0;

        while (!spndHandler.isDone)
        {
            timer += Time.deltaTime;
            if (timer > waitTime)
                break;
            yield return null;
        }

        if (requestSpend.result == UnityWebRequest.Result.Success)
        {
            Debug.Log(requestSpend.downloadHandler.text);

            DateTime timeFinish = DateTime.UtcNow;
            Debug.Log("Time Finish: " + timeFinish);

            TimeSpan timeDifference = timeFinish - timeInit;
            Debug.Log("Time Diference: "+timeDifference);
        }
        else
        {
            Debug.Log("Can't connect to the server.");
        }

        requestSpend.Dispose();
        yield return 0;
    }
}
