// Stands in for OGGToWAV.exe, an outside decoder that cannot be had. 006's OGGToWAVJob starts it as
// OGGToWAV.exe "source.ogg" "target.wav". It decodes the Ogg Vorbis file with NVorbis and writes a
// 16-bit PCM WAV with the same channels and sample rate. Returns 0 on success.
using System;
using System.IO;
using NVorbis;

namespace OGGToWAV
{
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.WriteLine("Error!  Invalid arguments specified");
                Console.WriteLine("OGGToWAV source_path_name target_path_name");
                return -1;
            }

            try
            {
                using (VorbisReader reader = new VorbisReader(args[0]))
                using (BinaryWriter writer = new BinaryWriter(File.Create(args[1])))
                {
                    writer.Write(new[] { 'R', 'I', 'F', 'F' });
                    writer.Write(0);                                // RIFF size, set below
                    writer.Write(new[] { 'W', 'A', 'V', 'E', 'f', 'm', 't', ' ' });
                    writer.Write(16);
                    writer.Write((short)1);                         // PCM
                    writer.Write((short)reader.Channels);
                    writer.Write(reader.SampleRate);
                    writer.Write(reader.SampleRate * reader.Channels * 2);
                    writer.Write((short)(reader.Channels * 2));
                    writer.Write((short)16);
                    writer.Write(new[] { 'd', 'a', 't', 'a' });
                    writer.Write(0);                                // data size, set below

                    // Samples come interleaved by channel and clipped to -1..1.
                    float[] buffer = new float[reader.Channels * 4096];
                    int count;
                    while ((count = reader.ReadSamples(buffer, 0, buffer.Length)) > 0)
                        for (int i = 0; i < count; i++)
                            writer.Write((short)Math.Round(buffer[i] * short.MaxValue));

                    int dataSize = (int)writer.BaseStream.Length - 44;
                    writer.Seek(4, SeekOrigin.Begin);
                    writer.Write(36 + dataSize);
                    writer.Seek(40, SeekOrigin.Begin);
                    writer.Write(dataSize);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error!  " + ex.Message);
                return -3;
            }
            return 0;
        }
    }
}
