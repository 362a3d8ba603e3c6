/*
 * Component holding Inspector-filled string arrays of settings-menu labels: five option groups,
 * each in eight languages, forty arrays in all, with no methods reading them.
 */
using UnityEngine;
using TMPro;

public class TranslationsTestSettingsMenu : MonoBehaviour
{
    /// <summary>
    /// Each line lists its eight arrays in the same language order, English first and Russian last.
    /// </summary>
    [SerializeField]private string[] GraphicsQualityEnglish, GraphicsQualitySpanish, GraphicsQualityIndonesian, GraphicsQualityTurkish, GraphicsQualityPortugese, GraphicsQualityFrench, GraphicsQualityGerman, GraphicsQualityRussian;
    [SerializeField]private string[] SteeringControlsEnglish, SteeringControlsSpanish, SteeringControlsIndonesian, SteeringControlsTurkish, SteeringControlsPortugese, SteeringControlsFrench, SteeringControlsGerman, SteeringControlsRussian;
    [SerializeField]private string[] PaddleControlsEnglish, PaddleControlsSpanish, PaddleControlsIndonesian, PaddleControlsTurkish, PaddleControlsPortugese, PaddleControlsFrench, PaddleControlsGerman, PaddleControlsRussian;
    [SerializeField]private string[] TransmissionTypesEnglish, TransmissionTypesSpanish, TransmissionTypesIndonesian, TransmissionTypesTurkish, TransmissionTypesPortugese, TransmissionTypesFrench, TransmissionTypesGerman, TransmissionTypesRussian;
    [SerializeField]private string[] OffOnEnglish, OffOnSpanish, OffOnIndonesian, OffOnTurkish, OffOnPortugese, OffOnFrench, OffOnGerman, OffOnRussian;
}
