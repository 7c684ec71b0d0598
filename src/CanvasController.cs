using UnityEngine;

public class CanvasController : MonoBehaviour
{
    // Singleton para acceder fácilmente desde otros scripts
    public static CanvasController instance;

    // Referencia al panel de carga
    public GameObject loadingPanel;

    // Referencia al panel de bossUI
    public GameObject bossUI;

    private void Awake()
    {
        // Configurar el Singleton
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject); // Destruir instancias adicionales
        }

        // Asegúrate de que el panel de carga y bossUI estén desactivados al inicio
        if (loadingPanel != null)
        {
            loadingPanel.SetActive(false);
        }

        if (bossUI != null)
        {
            bossUI.SetActive(false);
        }
    }

    // Mostrar el panel de carga
    public void ShowLoadingPanel()
    {
        if (loadingPanel != null)
        {
            loadingPanel.SetActive(true);
        }
    }

    // Mostrar el bossUI
    public void ShowBossUI()
    {
        if (bossUI != null)
        {
            bossUI.SetActive(true);
        }
    }
}
