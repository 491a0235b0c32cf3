#!/usr/bin/env python3
"""Stand-in for a restaurant scale on a serial port (a device that is not here).

Opens a pseudo-terminal pair, links its port end under the name the program opens (Mono opens
"COM1" as ./COM1), and answers each request character with the weight it was given, in the
answer format of the configured scale model.

  balanca.py --porta COM1 --modelo UpxAcqua15 --peso 1.234 [--caractere 5] [--instavel]
             [--vazias N] [--ruido]
A negative --peso gives the model's negative answer; --vazias answers the first N requests
with noise alone ('?', which the program drops, so it reads an empty answer); --ruido (Urano US20) mixes '?' into three copies of the answer.
"""
import argparse, os, select, signal, sys, tty


def resposta(modelo, peso, instavel, ruido):
    g = round(abs(peso) * 1000)
    neg = peso < 0
    sinal = '-' if neg else ' '
    if modelo == 'ElginDp15Plus':
        return '\x02' + sinal + ('IIII' if instavel else '%04d' % g) + '\x03'
    if modelo == 'FilizolaCs15':
        return '\x02 ' + ('-' if neg else '') + ('IIIII' if instavel else '%05d' % g) + ' \x03'
    if modelo == 'UpxWindC3':
        return '\x02' + ('-' if neg else '') + ('IIIII' if instavel else '%05d' % g) + '\x03'
    if modelo == 'UpxAcqua15':
        return '\x02' + sinal + ('IIIII' if instavel else '%05d' % g) + '0' * 14 + '\x03'
    if modelo == 'UranoUs20Bar2PopS':
        texto = '%d,%03d kg' % (g // 1000, g % 1000)
        if ruido:
            return '\r\n'.join(texto[:i] + '?' + texto[i + 1:] for i in (0, 2, 3))
        return 'PESO L:  %d.%03dkg                      ' % (g // 1000, g % 1000)
    if modelo == 'UranoUs31Bar2PopS':
        return ('III' if instavel else '') + sinal + '%02d.%03d' % (g // 1000, g % 1000)
    if modelo == 'MagnaLpcr20':
        return 'NEG.' if neg else 'PESO   %d,%03d kg' % (g // 1000, g % 1000)
    if modelo == 'BalmakElco15B':
        return '\x02%06d\x03' % g
    # the plain five-digit answer (Toledo Prix 3, UPX EA32, Elgin SA110, Filizola Pluris...)
    return '\x02' + ('IIIII' if instavel else '%05d' % g) + '\x03'


def main():
    p = argparse.ArgumentParser()
    p.add_argument('--porta', default='COM1')
    p.add_argument('--modelo', required=True)
    p.add_argument('--peso', type=float, required=True)
    p.add_argument('--caractere', type=int, default=5)
    p.add_argument('--instavel', action='store_true')
    p.add_argument('--vazias', type=int, default=0)
    p.add_argument('--ruido', action='store_true')
    a = p.parse_args()

    mestre, escravo = os.openpty()
    tty.setraw(escravo)
    if os.path.lexists(a.porta):
        os.remove(a.porta)
    os.symlink(os.ttyname(escravo), a.porta)
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    print('pronta', flush=True)
    try:
        while True:
            select.select([mestre], [], [])
            dados = os.read(mestre, 256)
            for _ in range(dados.count(bytes([a.caractere]))):
                if a.vazias > 0:
                    a.vazias -= 1
                    os.write(mestre, b'?')
                    continue
                os.write(mestre, resposta(a.modelo, a.peso, a.instavel, a.ruido).encode('latin-1'))
    finally:
        os.remove(a.porta)


if __name__ == '__main__':
    main()
