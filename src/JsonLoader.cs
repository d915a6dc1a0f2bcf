/*
 * Serializable data shapes for quiz content: SoalWrapper holds a category name and an array of
 * SoalData questions, each with text, image and audio names, choices and an answer.
 */
using UnityEngine;

[System.Serializable]
public class SoalData
{
    public int      id;
    public string   tipe;
    public string   pertanyaan;
    public string   gambar;
    public string   audio_pertanyaan;
    public string   audio_jawaban;
    public string[] pilihan;
    public string[] pilihan_gambar;
    public string   jawaban;
}

[System.Serializable]
public class SoalWrapper
{
    public string    kategori;
    public SoalData[] soal;
}
