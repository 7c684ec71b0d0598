/*
 * Logs a player in with two server requests: the name and password go out as URL path segments and
 * the reply is read as a player id, then that id fetches the player's JSON record. Login starts
 * LoginCoroutine, which waits on FetchUserData. A parsed user goes to SessionManager and
 * BGamesData before the login menu is swapped for the profile menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Collections;
using System;

public class LoginManager : MonoBehaviour
{
    public InputField nameInput;
    public InputField passwordInput;
    public Text resultText;
    public GameObject loginMenu;
    public GameObject profileMenu;

    private string baseUrl = "http://localhost:3010/player"; // Cambia por la URL de tu web server

    public void Login()
    {
        string name = nameInput.text;
        string password = passwordInput.text;

        // Blank fields stop here, so no request is made and the inputs are not cleared.
        if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(password))
        {
            resultText.text = "Por favor ingrese nombre y password.";
            return;
        }

        StartCoroutine(LoginCoroutine(name, password));
    }

    private IEnumerator LoginCoroutine(string name, string password)
    {
        // EscapeURL keeps characters such as '/' in the name or password from adding extra path
        // segments.
        string fullUrl = baseUrl + "/" + UnityWebRequest.EscapeURL(name) + "/" + UnityWebRequest.EscapeURL(password);

        using (UnityWebRequest loginRequest = UnityWebRequest.Get(fullUrl))
        {
            yield return loginRequest.SendWebRequest();

            // Only connection and HTTP errors land here; a data processing error falls through to
            // the parsing branch.
            if (loginRequest.result == UnityWebRequest.Result.ConnectionError ||
                loginRequest.result == UnityWebRequest.Result.ProtocolError)
            {
                resultText.text = "Usuario y/o password incorrectos. Error de conexion con el servidor.";
                Debug.Log("Error: " + loginRequest.error);
            }
            else
            {
                // The body is taken as an integer id: a reply of "42" leads to a fetch of
                // /players/42, while a text reply such as an error message fails int.TryParse and
                // shows the failure text.
                string response = loginRequest.downloadHandler.text;
                Debug.Log("Respuesta de login: " + response);

                // Verificar si la respuesta es un ID
                if (int.TryParse(response, out int userId)) // ID exacto (entero)
                {
                    Debug.Log($"Usuario autenticado con ID: {userId}");
                    // Waiting on the nested coroutine means the inputs below are cleared only
                    // after the user data has been handled.
                    yield return StartCoroutine(FetchUserData(userId));
                }
                else
                {
                    // Manejo de respuestas como "Invalid username or password"
                    resultText.text = "Login fallido. Usuario o password incorrectos.";
                }
            }

            nameInput.text = "";
            passwordInput.text = "";
        }
    }

    private IEnumerator FetchUserData(int userId)
    {
        string url = $"http://localhost:3010/players/{userId}";

        using (UnityWebRequest request = UnityWebRequest.Get(url))
        {
            yield return request.SendWebRequest();

            if (request.result == UnityWebRequest.Result.ConnectionError ||
                request.result == UnityWebRequest.Result.ProtocolError)
            {
                resultText.text = "Error al obtener datos del usuario, revise la conexion.";
                Debug.Log("Error: " + request.error);
            }
            else
            {
                string userData = request.downloadHandler.text;
                Debug.Log("Datos del usuario: " + userData);

                try
                {
                    // Envolver JSON en "users" para ajustarse al formato esperado
                    string wrappedJson = "{\"users\":" + userData + "}";
                    // JsonUtility cannot parse a top-level array, so a reply like [{...}] is
                    // wrapped as {"users":[{...}]} and read through UserArrayWrapper.
                    User[] userResponse = JsonUtility.FromJson<UserArrayWrapper>(wrappedJson).users;

                    if (userResponse != null && userResponse.Length > 0)
                    {
                        // Only the first user is used if several come back.
                        User loggedInUser = userResponse[0];

                        resultText.text = $"Bienvenido, {loggedInUser.name}! \nEdad: {loggedInUser.age} \nMail: {loggedInUser.email}";
                        Debug.Log($"ID={loggedInUser.id_players}, Nombre={loggedInUser.name}, Email={loggedInUser.email}");

                        // The user is recorded in the session and handed to BGamesData, whose
                        // bGamesUser.id_players LoadBGInfo reads when it builds its point
                        // requests.
                        SessionManager.Instance.Login(loggedInUser.name);
                        BGamesData.SetBGPlayer(loggedInUser);

                        if (SessionManager.Instance.IsLoggedIn)
                        {
                            loginMenu.SetActive(false);
                            profileMenu.SetActive(true);
                            Text profileInfo = profileMenu.transform.Find("ProfileInfo").GetComponent<Text>();
                            profileInfo.text = resultText.text;
                            resultText.text = "";
                        }
                    }
                    else
                    {
                        Debug.LogWarning("El array de usuarios está vacío.");
                        resultText.text = "Usuario no encontrado.";
                    }
                }
                catch (Exception e)
                {
                    // Exceptions from parsing or from the calls above are logged with the raw body
                    // and shown as a processing error.
                    Debug.LogError("Error al analizar los datos del usuario: " + e.Message);
                    Debug.LogError("Datos recibidos: " + userData);
                    resultText.text = "Error al procesar los datos del usuario.";
                }
            }
        }
    }

    // Clase auxiliar para envolver el array de usuarios
    [Serializable]
    public class UserArrayWrapper
    {
        /// <summary>
        /// Must stay named users to match the key added when FetchUserData wraps the reply.
        /// </summary>
        public User[] users;
    }
}
