using UnityEngine;
/// <summary>
/// NO EDITAR!!
/// 
/// Script que calcula las tablas de seno y coseno para la compatibilidad con teléfonos
/// </summary>
public class TablaSenoCoseno
{
    /// <summary>
    /// Variable para comporbar que no se instancia más de una vez este arrays.
    /// </summary>
    static bool hasInstanced = false;

    /// <summary>
    /// Array de seno. Funciona igual que la clase Mathf de UnityEngine pero en un array
    /// </summary>
    public static float[] SenArray;

    /// <summary>
    /// Array de coseno. Funciona igual que la clase Mathf de UnityEngine pero en un array
    /// </summary>
    public static float[] CosArray;

    /// <summary>
    /// Función inicializadora del Array. 
    /// </summary>
    public static void initSenCos()
    {
        // Comprobar que no esté instanciada previamente
        if (!hasInstanced)
        {
            // Instanciar los arrays
            SenArray = new float[360];
            // Indexes are whole degrees, 0 to 359. Callers must wrap angles first, e.g. 370
            // degrees is index 10.
            CosArray = new float[360];
            // Calcular grado a grado los valores de seno y coseno y los almacena en la tabla correspodiente
            for (int i = 0; i < 360; i++)
            {
                // Index 90 holds Sin(90 * Deg2Rad) = 1. The arrays stay null until the first call,
                // and later calls keep the first tables.
                SenArray[i] = Mathf.Sin(i * Mathf.Deg2Rad);
                CosArray[i] = Mathf.Cos(i * Mathf.Deg2Rad);
            }
            // Actualizar variable de control
            hasInstanced = true;
        }
    }
}
