/*
 * Pairs a float Altura with a boolean FlagExiste marker.
 */
namespace CALTETEC.Classes.Plotagem.Calculos.Basicos
{
    internal struct AlturaFaixa
    {
        public float Altura;
        public bool FlagExiste;
    }
}
