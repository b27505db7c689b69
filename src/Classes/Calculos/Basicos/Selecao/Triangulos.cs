namespace CALTETEC.Classes.Calculos.Basicos.Selecao
{
    /// <summary>
    /// Índices dos vértices do preenchimento de uma seleção (c_Selecao._Triangulos), desenhado
    /// como TriangleList. Os três primeiros formam o triângulo (Faixa1.X2, Faixa1.X1, Faixa2.X1) e
    /// os três últimos o triângulo (Faixa2.X1, Faixa2.X2, Faixa1.X2), ambos no sentido horário.
    /// </summary>
    internal enum Triangulos
    {
        PrimeiroVermelho = 0,
        PrimeiroAzul = 1,
        SegundoVermelho = 2,
        SegundoAzul = 3,
        TerceiroVermelho = 4,
        TerceiroAzul = 5
    }
}
