/* Stand-in for the Sweda SI-300 printer driver SI300.DLL (a device). It exports the functions that
   Cyriren.Sweda.Sweda300 imports and appends what each is sent to the file SI300.txt in the working directory:
   the text of SI300_iImprimirTexto as it is (Sweda's tags), every other call as {function:argument}.
   Each returns 1 (done), or 0 when the file cannot be written (no communication with the printer).
   Built by Cyriren.Sweda/Cyriren.Sweda.csproj as libSI300.DLL.so, the name Mono probes for "SI300.DLL". */
#include <stdio.h>

static int gravar(const char *funcao, const char *valor)
{
    FILE *arquivo = fopen("SI300.txt", "a");
    if (!arquivo)
        return 0;
    if (funcao)
        fprintf(arquivo, "{%s:%s}", funcao, valor ? valor : "");
    else
        fputs(valor ? valor : "", arquivo);
    fclose(arquivo);
    return 1;
}

int SI300_eBuscarPortaVelocidade(void) { return gravar("SI300_eBuscarPortaVelocidade", 0); }
int SI300_rConsultaStatusImpressora(const char *indice, const char *retorno, char **ret) { return gravar("SI300_rConsultaStatusImpressora", indice); }
int SI300_rStatusGuilhotina(void) { return gravar("SI300_rStatusGuilhotina", 0); }
int SI300_rStatusDocumento(void) { return gravar("SI300_rStatusDocumento", 0); }
int SI300_fecharPorta(void) { return gravar("SI300_fecharPorta", 0); }
int SI300_regEnterFinal(const char *valor) { return gravar("SI300_regEnterFinal", valor); }
int SI300_regTabulacao(const char *tab) { return gravar("SI300_regTabulacao", tab); }
int SI300_regPortaComunicacao(char *porta) { return gravar("SI300_regPortaComunicacao", porta); }
int SI300_regCodePageAutomatico(const char *value) { return gravar("SI300_regCodePageAutomatico", value); }
int SI300_regModoGaveta(const char *status) { return gravar("SI300_regModoGaveta", status); }
int SI300_iAcionarGaveta(void) { return gravar("SI300_iAcionarGaveta", 0); }
int SI300_iImprimirTexto(const char *texto, int tamanho) { return gravar(0, texto); }
int SI300_iImprimirImagem(const char *arq) { return gravar("SI300_iImprimirImagem", arq); }
int SI300_iCarregarBMPMemoria(const char *pszpath, int tipo) { return gravar("SI300_iCarregarBMPMemoria", pszpath); }
int SI300_iImprimirBMPMemoria(void) { return gravar("SI300_iImprimirBMPMemoria", 0); }
int SI300_iImprimirXML(const char *pszPath, const char *ptAutorizacao, const char *dhRecto, int tpCupom,
                       const char *cidToken, const char *csc, int viaEstabelecimento, int endereco)
{
    return gravar("SI300_iImprimirXML", pszPath);
}
