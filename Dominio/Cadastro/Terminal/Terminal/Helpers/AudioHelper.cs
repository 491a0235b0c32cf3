using System.IO;
using System.Media;
using Dominio.Cadastro.Terminal.Configuracao.Enum;
using Dominio.Resources;

namespace Dominio.Cadastro.Terminal.Terminal.Helpers
{
    // Toca os áudios do terminal: os de cada voz (Dominio.Resources.Audios, Voz{voz}Pesagem e Voz{voz}Final)
    // e os customizados (.wav gravados na configuração do terminal).
    public static class AudioHelper
    {
        // Mantém o player em uso enquanto toca em segundo plano.
        private static SoundPlayer _player;

        public static void ReproduzirAudioPesagem(Voz voz) => Reproduzir(Audio(voz, "Pesagem"));

        public static void ReproduzirAudioFinal(Voz voz) => Reproduzir(Audio(voz, "Final"));

        public static void ReproduzirAudioCustomizado(byte[] audio) => Reproduzir(new MemoryStream(audio));

        public static void ReproduzirAudioTesteSync(Voz voz)
        {
            using (var player = new SoundPlayer(Audio(voz, "Pesagem")))
                player.PlaySync();
            using (var player = new SoundPlayer(Audio(voz, "Final")))
                player.PlaySync();
        }

        private static Stream Audio(Voz voz, string momento) => Audios.ResourceManager.GetStream($"Voz{voz}{momento}");

        private static void Reproduzir(Stream audio)
        {
            var player = new SoundPlayer(audio);
            player.Load();
            _player?.Stop();
            _player = player;
            player.Play();
        }
    }
}
