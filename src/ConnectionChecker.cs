using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Collections;

public class ConnectionChecker : MonoBehaviour
{
    public string ServerURL = "http://localhost:3010/players/";
    public static ConnectionChecker Instance;
    public float CheckInterval = 5f; // Intervalo de verificación en segundos

    public bool IsConnected { get; private set; }

    // Evento para manejar cambios de estado de conexión
    public delegate void ConnectionStatusChanged(bool isConnected);
    public static event ConnectionStatusChanged OnConnectionStatusChanged;

    private bool _lastConnectionStatus;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        IsConnected = false;
        _lastConnectionStatus = IsConnected;
        OnConnectionStatusChanged?.Invoke(IsConnected);
        StartCoroutine(CheckConnectionRoutine());
    }

    // Corutina principal que verifica la conexión periódicamente
    private IEnumerator CheckConnectionRoutine()
    {
        while (true)
        {
            yield return StartCoroutine(CheckConnection());
            yield return new WaitForSeconds(CheckInterval);
        }
    }

    // Verifica la conexión con el servidor
    private IEnumerator CheckConnection()
    {
        // Usar UnityWebRequest para hacer un ping al servidor
        using (UnityWebRequest request = UnityWebRequest.Get(ServerURL))
        {
            request.timeout = 5; // Tiempo máximo de espera en segundos
            yield return request.SendWebRequest();

            // Determinar si la conexión es exitosa basándonos en si hay errores
            bool currentConnectionStatus = request.result == UnityWebRequest.Result.Success;

            // Si el estado cambió, notificar el evento
            if (currentConnectionStatus != _lastConnectionStatus)
            {
                _lastConnectionStatus = currentConnectionStatus;
                IsConnected = currentConnectionStatus;
                OnConnectionStatusChanged?.Invoke(currentConnectionStatus); // Emitir evento
            }

            // Actualizar el estado de conexión global
            IsConnected = currentConnectionStatus;
        }
    }
}
