using UnityEngine;
using UnityEngine.UI;

public class BossHealthUI : MonoBehaviour
{
    public Image healthBar;
    public BossHealth bossHealth;

    private GameObject BossUI;
    public BossImage bossImageUI;

    private GameObject Boss;

    public void SetBoss()
    {
        Boss = GameObject.Find("Boss");
        bossHealth = Boss.GetComponent<BossHealth>();
    }

    private void OnEnable()
    {
        BossUI = GameObject.Find("BossUI");

        if (Boss == null)
        {
            Boss = GameObject.Find("Boss");
        }

        if (bossHealth == null && Boss != null && Boss.activeSelf)
        {
            bossHealth = Boss.GetComponent<BossHealth>();

            if (bossHealth != null)
            {
                bossHealth.OnDeath += HandleBossDeath;
            }
        }

        // Si el boss está activo, muestra la UI
        if (bossHealth != null)
        {
            BossUI.SetActive(true); // Activar la UI
            bossImageUI.SetBossFromObject(Boss);
        }
    }

    private void Update()
    {
        // Validar que Boss y bossHealth no sean null
        if (Boss == null || bossHealth == null)
        {
            if(BossUI != null)
                BossUI.SetActive(false); // Desactivar la UI si no hay dependencias
            return;
        }

        // Actualiza la barra de vida
        healthBar.fillAmount = bossHealth.currentHealth / bossHealth.maxHealth;
    }

    private void HandleBossDeath()
    {
        // Desactivar la UI permanentemente cuando el boss muere
        if (BossUI != null)
            BossUI.SetActive(false);
    }

    private void OnDisable()
    {
    }
}
