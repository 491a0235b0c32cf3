namespace Dominio.Cadastro.Balanca.Configuracao.Enum
{
    // Numerado por fabricante (centena de milhar) e modelo (centena): 400300 é a UPX Acqua 15.
    public enum ModeloBalanca
    {
        ElginDp15Plus = 100100,
        ElginSa110 = 100200,
        FilizolaPlurisTop6 = 200100,
        FilizolaCs15 = 200200,
        ToledoPrix3 = 300100,
        ToledoPrix3Light = 300200,
        ToledoPrix3Fit = 300300,
        UpxEa32 = 400100,
        UpxWindC3 = 400200,
        UpxAcqua15 = 400300,
        UranoUs20Bar2PopS = 500100,
        UranoUs31Bar2PopS = 500200,
        MagnaLpcr20 = 600100,
        BalmakElco15B = 700100,
        PrometalS3000 = 800100
    }
}
